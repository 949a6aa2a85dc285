/// <summary>
/// 杀手数独的存档
/// </summary>
public class KillerSudokuSaveData : PlayerPrefClassBase
{
    public DifficultyEnum Difficulty;
    public SodokuModel UnStopModel;
    public int KillerSudokuPuzzleId;

    public override PlayerPrefClassBase FirstInitial()
    {
        // Killer puzzles start at Easy; there are none at VeryEasy.
        return new KillerSudokuSaveData { Difficulty = DifficultyEnum.Easy };
    }
}
