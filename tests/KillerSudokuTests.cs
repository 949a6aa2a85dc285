/*
 * Plays the killer sudoku scene through host commands and checks the board, cages, statistics,
 * notes, saving, level changes and winning. SaveKillerPuzzle writes KillerSudokuSaveData before
 * the scene is loaded, so the next "scene KillerSudoku" opens that puzzle and difficulty. Solution
 * and Fill from GameTest type a whole board from the solutions file.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using RalneDex.Common;
using UnityEngine;
using Xunit;

public class KillerSudokuTests : GameTest
{
    /// <summary>Saves a killer game in progress on the given puzzle, as the board's back button does.</summary>
    void SaveKillerPuzzle(int id, DifficultyEnum difficulty)
    {
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        data.KillerSudokuPuzzleId = id;
        data.Difficulty = difficulty;
        // An empty model gives a board with no entries, as the nine all-dot rows asserted below
        // show.
        data.UnStopModel = new SodokuModel();
        data.Save();
    }

    [Fact]
    public void StartShowsPuzzleWithCagesTitleAndStatistics()
    {
        SaveKillerPuzzle(1, DifficultyEnum.Easy);
        var screen = Host.Run("scene KillerSudoku");
        Assert.Equal(9, screen.Split('\n').Count(l => l == ". . . . . . . . ."));
        Assert.Contains("Difficulty: Easy", screen);
        // Puzzle 1 has average-time and solver statistics; puzzle 2 shows neither (see the next
        // test).
        Assert.Contains("AverageTime: AVG Time / 01:03:06", screen);
        Assert.Contains("Solvers: Solver13", screen);

        // Group 1 is the cage's sum, group 2 its cell list and group 3 its outline.
        var cages = Regex.Matches(Host.Run("cages"), @"cage (\d+): cells ([\d, ]+) outline (.*)");
        var cells = cages.SelectMany(m => m.Groups[2].Value.Trim().Split(' ')).ToList();
        // 81 distinct cells among 81 listed means each cell lies in exactly one cage.
        Assert.Equal(81, cells.Distinct().Count());
        Assert.Equal(81, cells.Count);
        // 405 is 9 rows × 45, the digit total of any solved board, so the cage sums must add up to
        // it.
        Assert.Equal(405, cages.Sum(m => int.Parse(m.Groups[1].Value)));
        // At least four "(" means every outline has at least four points.
        Assert.All(cages, m => Assert.True(Regex.Matches(m.Groups[3].Value, @"\(").Count >= 4));

        Host.Run("wait 2");
        Assert.True(TimeCounter.Instance.GetCounter() >= 2);
    }

    [Fact]
    public void StartWithoutStatisticsAndInChinese()
    {
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        SaveKillerPuzzle(2, DifficultyEnum.Easy);
        var screen = Host.Run("scene KillerSudoku");
        Assert.Contains("Difficulty: 简单", screen);
        Assert.DoesNotContain("AverageTime", screen);
        Assert.DoesNotContain("Solvers", screen);

        SaveKillerPuzzle(1, DifficultyEnum.Easy);
        Assert.Contains("AverageTime: 平均用时 / 01:03:06", Host.Run("scene KillerSudoku"));
    }

    [Fact]
    public void PlayWritesDigitsNotesAndClears()
    {
        Host.Run("scene KillerSudoku");
        Host.Run("select 0 0");
        var screen = Host.Run("input 5");
        Assert.StartsWith("5 .", screen.Split('\n')[1]);
        Assert.Contains("buttons: 5; pen: numbers", screen);
        // The help still lists 5 for the cell holding it. At 0 1, in the same row, 5 is missing
        // from the help.
        Assert.Contains("Help: 1 2 3 4 5 6 7 8 9", screen);

        Host.Run("select 0 1");
        Assert.Contains("Help: 1 2 3 4 6 7 8 9", Host.Run("pen"));
        Host.Run("input 3");
        Host.Run("input 1");
        screen = Host.Run("input 7");
        Assert.StartsWith("5 [137] .", screen.Split('\n')[1]);
        Assert.Contains("buttons: 1 3 7; pen: notes", screen);
        // Typing a note digit that is already present removes it: [137] becomes [17].
        Assert.StartsWith("5 [17] .", Host.Run("input 3").Split('\n')[1]);

        screen = Host.Run("clear");
        Assert.StartsWith("5 . .", screen.Split('\n')[1]);
        // clear removes all notes and leaves the pen in notes mode.
        Assert.Contains("buttons: ; pen: notes", screen);

        Host.Run("pen");
        Host.Run("select 0 0");
        // pen returns to numbers, and typing the cell's own digit 5 clears it.
        Assert.StartsWith(". . .", Host.Run("input 5").Split('\n')[1]);
    }

    [Fact]
    public void QuitAndBackSaveTheBoardForTheNextStart()
    {
        Host.Run("scene KillerSudoku");
        var id = SodokuModel.Model.KillerPuzzleID;
        Host.Run("select 2 3");
        Host.Run("input 4");
        Host.Run("pen");
        Host.Run("select 8 8");
        Host.Run("input 2");
        Host.Run("input 6");
        Host.Run("quit");
        Assert.Equal(id, PlayerPrefHelper<KillerSudokuSaveData>.GetData().KillerSudokuPuzzleId);
        Restart();
        var screen = Host.Run("scene KillerSudoku");
        Assert.Equal(id, SodokuModel.Model.KillerPuzzleID);
        Assert.Equal(". . . 4 . . . . .", screen.Split('\n')[3]);
        Assert.Equal(". . . . . . . . [26]", screen.Split('\n')[9]);

        Host.Run("select 8 8");
        Host.Run("input 9");
        // back also saves. The pen is still in notes, so 9 joins [26] as [269].
        Assert.Contains("== Menu ==", Host.Run("back"));
        screen = Host.Run("scene KillerSudoku");
        Assert.Equal(id, SodokuModel.Model.KillerPuzzleID);
        Assert.Equal(". . . 4 . . . . .", screen.Split('\n')[3]);
        Assert.Equal(". . . . . . . . [269]", screen.Split('\n')[9]);
    }

    [Fact]
    public void ChangePuzzleMovesTheLevelWithinOneToFive()
    {
        Host.Run("scene KillerSudoku");
        // Seven change commands follow, and the advert count must rise by six over them.
        var adverts = UnityEngine.Advertisements.Advertisement.ShowCount;
        Assert.Contains("Difficulty: Easy", Host.Run("easier"));
        Assert.Contains("Difficulty: Normal", Host.Run("harder"));
        // Difficulty − VeryEasy = 2 is Normal, matching Model.Difficulty 2 in the next asserts.
        Assert.Equal(2, PlayerPrefHelper<KillerSudokuSaveData>.GetData().Difficulty - DifficultyEnum.VeryEasy);
        Assert.Contains("Difficulty: Normal", Host.Run("same"));
        Assert.Equal(2, SodokuModel.Model.Difficulty);
        Host.Run("harder");
        Host.Run("harder");
        Host.Run("harder");
        // Three harders from Normal reach 5. The fourth stays at Extreme, since the level never
        // passes 5.
        Assert.Contains("Difficulty: Extreme", Host.Run("harder"));
        Assert.Equal(5, SodokuModel.Model.Difficulty);
        Assert.Equal(PlayerPrefHelper<KillerSudokuSaveData>.GetData().KillerSudokuPuzzleId, SodokuModel.Model.KillerPuzzleID);
        Assert.Equal(adverts + 6, UnityEngine.Advertisements.Advertisement.ShowCount);
    }

    [Fact]
    public void OnlyTheSolutionWins()
    {
        Host.Run("scene KillerSudoku");
        var solution = Solution("killer", SodokuModel.Model.KillerPuzzleID);
        // Swapping two digits everywhere keeps rows, columns and boxes whole but breaks the cages' sums.
        var swapped = new string(solution.Select(d => d == '1' ? '2' : d == '2' ? '1' : d).ToArray());
        // A board with valid rows, columns and boxes but wrong cage sums gives no win.
        Assert.DoesNotContain("WinTime", Fill(swapped));
        Host.Run("wait 65");
        // Given the swapped board as current, Fill retypes only the 1s and 2s. After the 65 s
        // wait, the time reads 01:0x or 01:1x.
        Assert.Matches("WinTime: used time 01:[01]", Fill(solution, swapped));
    }
}
