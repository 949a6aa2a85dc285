/*
 * Drives the classic sudoku game through the host's text commands, then checks the rendered board,
 * the shared SodokuModel and the saved play history. Blank and Given scan the model's question
 * matrix for the first empty or given cell, and Cell reads that cell back out of a screen. Every
 * index is taken after a scene command has run, because the model is read as that scene left it.
 * PlayedGames counts play records in the sudoku.db file under the test's own data folder.
 */
using System.IO;
using System.Linq;
using SQLite4Unity3d;
using UnityEngine;
using Xunit;

public class ClassicGameTests : GameTest
{
    /// <summary>
    /// Each index from 0 to 80 maps to row i / 9 and column i % 9, so 12 is row 1, column 3. First
    /// throws if no cell matches.
    /// </summary>
    static int Blank() => Enumerable.Range(0, 81).First(i => SodokuModel.Model.QuestionNumMat[i / 9, i % 9] == 0);
    static int Given() => Enumerable.Range(0, 81).First(i => SodokuModel.Model.QuestionNumMat[i / 9, i % 9] != 0);
    static string Cell(string screen, int i) => screen.Split('\n')[1 + i / 9].Split(' ')[i % 9];

    int PlayedGames()
    {
        using var db = new SQLite.SQLiteConnection(Path.Combine(DataFolder, "sudoku.db"));
        return db.ExecuteScalar<int>("select count(*) from PlayHis");
    }

    [Fact]
    public void StartShowsLockedGivensAndBackRestoresEntries()
    {
        var screen = Host.Run("scene game");
        var model = SodokuModel.Model;
        // A fresh data folder starts the classic game at difficulty 0, on the puzzle that
        // AdventureManage holds.
        Assert.Equal(0, model.Difficulty);
        Assert.Equal(model.PuzzleID, AdventureManage.Instance.CurrentPuzzle.ID);
        int given = Given(), blank = Blank();
        var givenDigit = model.QuestionNumMat[given / 9, given % 9];
        Assert.Equal(givenDigit.ToString(), Cell(screen, given));
        Host.Run($"select {given / 9} {given % 9}");
        // givenDigit % 9 + 1 always differs from the given (9 gives 1, 4 gives 5), so an unchanged
        // cell shows that input is refused on givens.
        Assert.Equal(givenDigit.ToString(), Cell(Host.Run($"input {givenDigit % 9 + 1}"), given));
        Assert.Equal(givenDigit.ToString(), Cell(Host.Run("clear"), given));
        Assert.Null(model.UserInputMat[given / 9, given % 9]);

        Host.Run($"select {blank / 9} {blank % 9}");
        Host.Run("input 8");
        Host.Run("back");
        // The entry survives leaving and reopening the scene on the same puzzle.
        Assert.Equal("8", Cell(Host.Run("scene game"), blank));
        Assert.Equal(model.PuzzleID, AdventureManage.Instance.CurrentPuzzle.ID);
        Host.Run("quit");
        // The new host reads the same data folder, so the blank's entry and the givens come back
        // from saved data only.
        Restart();
        screen = Host.Run("scene game");
        Assert.Equal("8", Cell(screen, blank));
        Assert.Equal(givenDigit.ToString(), Cell(screen, given));
    }

    [Fact]
    public void WinRecordsThePlayAndShowsNewRecordOnlyWhenFaster()
    {
        // A seeded 20-second VeryEasy play is the time to beat. A win at about 30 s is then no
        // record, and two plays are counted.
        AdventureManage.Db.AddPlayHis(new PlayHis { PuzzleDiffcult = (int)DifficultyEnum.VeryEasy, UsedTime = 20 });
        Host.Run("scene game");
        Host.Run("wait 30");
        var screen = Fill(Solution("classic", SodokuModel.Model.PuzzleID));
        // The pattern accepts 30 to 39 seconds: the 30 s wait plus frames spent on the fill
        // commands.
        Assert.Matches("WinTime: used time 00:3\\d", screen);
        Assert.DoesNotContain("New Record", screen);
        Assert.Equal(2, PlayedGames());
        Assert.Equal(20, AdventureManage.Db.GetPlayHisMinUsedTime(DifficultyEnum.VeryEasy).UsedTime);

        // A won board is not restored: the next game is a new puzzle, timed from 0.
        Host.Run("back");
        Assert.Equal(".", Cell(Host.Run("scene game"), Blank()));
        screen = Fill(Solution("classic", SodokuModel.Model.PuzzleID));
        // A fresh puzzle timed from 0 wins in under 10 s, which beats 20, so the record line
        // appears and the best row is this puzzle.
        Assert.Matches("WinTime: used time 00:0\\d   New Record!", screen);
        Assert.Equal(3, PlayedGames());
        var best = AdventureManage.Db.GetPlayHisMinUsedTime(DifficultyEnum.VeryEasy);
        Assert.Equal(SodokuModel.Model.PuzzleID, best.PuzzleID);
        Assert.True(best.UsedTime < 10);
    }

    [Fact]
    public void RankingShowsTheBestTimeOfEachDifficulty()
    {
        var screen = Host.Run("ranking");
        Assert.Contains("VeryEasy: VeryEasy   ( No Data )", screen);
        Assert.Contains("Extreme: Extreme   ( No Data )", screen);

        AdventureManage.Db.AddPlayHis(new PlayHis { PuzzleDiffcult = (int)DifficultyEnum.Normal, UsedTime = 200 });
        AdventureManage.Db.AddPlayHis(new PlayHis { PuzzleDiffcult = (int)DifficultyEnum.Normal, UsedTime = 125 });
        AdventureManage.Db.AddPlayHis(new PlayHis { PuzzleDiffcult = (int)DifficultyEnum.Hard, UsedTime = 61 });
        // 125 s renders as 02:05 and 61 s as 01:01. The slower 200 s Normal play is not shown, and
        // levels with no play show the localized no-data text.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Host.Run("key back");
        screen = Host.Run("ranking");
        Assert.Contains("Normal: 普通 02:05", screen);
        Assert.Contains("Hard: 困难 01:01", screen);
        Assert.Contains("Easy: 简单   ( 无数据 )", screen);
    }

    [Fact]
    public void MakerDigitsBecomeTheGamesGivens()
    {
        // In the maker scene, typed digits go straight into QuestionNumMat and clear sets the cell
        // back to 0.
        Host.Run("scene SudokuMaker");
        var blank = Blank();
        Host.Run($"select {blank / 9} {blank % 9}");
        Assert.Equal("7", Cell(Host.Run("input 7"), blank));
        Assert.Equal(7, SodokuModel.Model.QuestionNumMat[blank / 9, blank % 9]);
        Assert.Equal(".", Cell(Host.Run("clear"), blank));
        Assert.Equal(0, SodokuModel.Model.QuestionNumMat[blank / 9, blank % 9]);
        // The 7 is typed again so that it is in place as a given when the game opens.
        Host.Run("input 7");

        // Notes are not a given.
        var noted = Blank();
        Host.Run($"select {noted / 9} {noted % 9}");
        // pen switches to notes, so the next two inputs become the note [18] and leave
        // QuestionNumMat at 0.
        var pen = Host.Run("pen");
        Assert.Contains("pen: notes", pen);
        Assert.DoesNotContain("error", pen);
        Host.Run("input 1");
        Assert.Equal("[18]", Cell(Host.Run("input 8"), noted));
        Assert.Equal(0, SodokuModel.Model.QuestionNumMat[noted / 9, noted % 9]);
        Host.Run("back");
        var screen = Host.Run("scene game");
        Assert.Equal("7", Cell(screen, blank));
        Host.Run($"select {blank / 9} {blank % 9}");
        // The maker's 7 is now a given in the game, so input 3 leaves it at 7.
        Assert.Equal("7", Cell(Host.Run("input 3"), blank));
        Assert.Equal(7, SodokuModel.Model.QuestionNumMat[blank / 9, blank % 9]);
    }
}
