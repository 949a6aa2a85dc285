using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 数独的数据模型: the givens, the player's digits and notes, and for a killer puzzle its cages.
/// </summary>
public class SodokuModel
{
    /// <summary>
    /// The board in play.
    /// </summary>
    public static SodokuModel Model;

    /// <summary>
    /// 题目，0为空格
    /// </summary>
    public int[,] QuestionNumMat = new int[9, 9];
    /// <summary>
    /// 用户输入：每个数字或标记一个字符
    /// </summary>
    public string[,] UserInputMat = new string[9, 9];
    public bool[,] UserInputIsNoteMat = new bool[9, 9];

    public int PuzzleID;
    public int Difficulty;

    public int KillerPuzzleID;
    /// <summary>
    /// In seconds.
    /// </summary>
    public int AverageUsedTime;
    public int SolverCount;
    /// <summary>
    /// Each cage's sum and its (row, column) cells.
    /// </summary>
    public List<Tuple<int, List<Tuple<int, int>>>> SumGroups = new List<Tuple<int, List<Tuple<int, int>>>>();

    public string GetUserInputStringValue(int row, int column)
    {
        return UserInputMat[row, column];
    }

    /// <summary>
    /// question: 81 digits, row by row, 0 for a blank.
    /// </summary>
    public void Initial(string question, int puzzleId, int difficulty)
    {
        for (int i = 0; i < 81; i++)
        {
            QuestionNumMat[i / 9, i % 9] = question[i] - '0';
        }
        PuzzleID = puzzleId;
        Difficulty = difficulty;
    }

    public void InitialKillerSudoku(SQLite4Unity3d.KillerPuzzle puzzle, List<Tuple<int, List<Tuple<int, int>>>> sumGroups, SodokuModel hisModel)
    {
        KillerPuzzleID = puzzle.ID;
        Difficulty = puzzle.Diffcult;
        AverageUsedTime = puzzle.AverageUsedTime;
        SolverCount = puzzle.SolverCount;
        SumGroups = sumGroups;
        if (hisModel != null)
        {
            UserInputMat = hisModel.UserInputMat;
            UserInputIsNoteMat = hisModel.UserInputIsNoteMat;
        }
    }

    /// <summary>
    /// The digit standing in a cell: a given, or a single number the player entered (not a note); 0 otherwise.
    /// </summary>
    public int GetNumber(int row, int column)
    {
        if (QuestionNumMat[row, column] != 0)
        {
            return QuestionNumMat[row, column];
        }
        var input = UserInputMat[row, column];
        if (UserInputIsNoteMat[row, column] || input == null || input.Length != 1)
        {
            return 0;
        }
        return input[0] - '0';
    }

    /// <summary>
    /// Every cell holds a digit; every row, column and box holds 1-9; each cage sums to its total with no digit twice.
    /// </summary>
    public bool IsWin()
    {
        var units = new List<IEnumerable<Tuple<int, int>>>();
        for (int i = 0; i < 9; i++)
        {
            var n = i;
            units.Add(Enumerable.Range(0, 9).Select(c => Tuple.Create(n, c)));
            units.Add(Enumerable.Range(0, 9).Select(r => Tuple.Create(r, n)));
            units.Add(Enumerable.Range(0, 9).Select(j => Tuple.Create(n / 3 * 3 + j / 3, n % 3 * 3 + j % 3)));
        }
        var oneToNine = Enumerable.Range(1, 9);
        if (units.Any(unit => !unit.Select(cell => GetNumber(cell.Item1, cell.Item2)).OrderBy(d => d).SequenceEqual(oneToNine)))
        {
            return false;
        }
        return SumGroups.All(group =>
        {
            var digits = group.Item2.Select(cell => GetNumber(cell.Item1, cell.Item2)).ToList();
            return digits.Sum() == group.Item1 && digits.Distinct().Count() == digits.Count;
        });
    }
}
