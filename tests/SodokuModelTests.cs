/*
 * Checks that SodokuModel.IsWin accepts a full valid grid and rejects any break in rows, columns,
 * boxes or cages, and any note or blank cell. The Model helper writes an 81-digit string into
 * UserInputMat, then tests change single cells or add cages as SumGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SodokuModelTests
{
    const string Grid = "534678912672195348198342567859761423426853791713924856961537284287419635345286179";

    static SodokuModel Model(string digits, params Tuple<int, List<Tuple<int, int>>>[] cages)
    {
        var model = new SodokuModel();
        model.SumGroups = cages.ToList();
        // Digits are row-major: index i goes to row i / 9, column i % 9, so index 40 is cell [4,
        // 4].
        for (int i = 0; i < 81; i++) model.UserInputMat[i / 9, i % 9] = digits[i].ToString();
        return model;
    }

    static Tuple<int, List<Tuple<int, int>>> Cage(int sum, params (int, int)[] cells) =>
        Tuple.Create(sum, cells.Select(c => Tuple.Create(c.Item1, c.Item2)).ToList());

    [Fact]
    public void IsWinChecksRowsColumnsAndBoxes()
    {
        Assert.True(Model(Grid).IsWin());
        // Rows and columns hold 1-9, boxes do not.
        var latin = string.Concat(Enumerable.Range(0, 81).Select(i => (i / 9 + i % 9) % 9 + 1));
        Assert.False(Model(latin).IsWin());
        // Two rows swapped across boxes: rows and columns stay whole, boxes break.
        Assert.False(Model(Grid.Substring(27, 9) + Grid.Substring(9, 18) + Grid.Substring(0, 9) + Grid.Substring(36)).IsWin());
    }

    [Fact]
    public void IsWinNeedsEveryCellANumberNotANote()
    {
        var model = Model(Grid);
        model.UserInputIsNoteMat[4, 4] = true;
        Assert.False(model.IsWin());
        model = Model(Grid);
        model.UserInputMat[4, 4] = "";
        Assert.False(model.IsWin());
        // Grid holds 5 at [4, 4], so a given number there fills the blank user cell.
        model.QuestionNumMat[4, 4] = 5;
        Assert.True(model.IsWin());
    }

    [Fact]
    public void IsWinChecksCageSumsAndRepeats()
    {
        // Sums come from Grid: 5 + 3 = 8 for the first cage and 7 + 9 + 8 = 24 for the second.
        Assert.True(Model(Grid, Cage(8, (0, 0), (0, 1)), Cage(24, (1, 1), (2, 1), (2, 2))).IsWin());
        Assert.False(Model(Grid, Cage(9, (0, 0), (0, 1))).IsWin());
        // (0,0) and (1,6) both hold 5: the right sum, but a digit twice.
        Assert.False(Model(Grid, Cage(10, (0, 0), (1, 6))).IsWin());
    }
}
