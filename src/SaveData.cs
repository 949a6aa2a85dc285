/// <summary>
/// 经典数独的存档
/// </summary>
public class SaveData : PlayerPrefClassBase
{
    public DifficultyEnum Difficulty;
    /// <summary>
    /// The unfinished classic board, null when there is none.
    /// </summary>
    public SodokuModel UnStopModel;

    public override PlayerPrefClassBase FirstInitial()
    {
        return new SaveData { Difficulty = DifficultyEnum.VeryEasy };
    }
}
