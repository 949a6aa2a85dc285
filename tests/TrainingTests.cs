/*
 * Drives the Training scene through text commands sent with Host.Run and checks the screen text
 * each command returns. Question reads a lesson's SudokuQuestion from its JSON under streaming
 * assets, and Board turns a screen into the same 81-character form so the two can be compared. The
 * tests cover the pulsing icon on the target cell, the tips overlay and its shader values, the
 * right and wrong answers, input locking and the order of lessons.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainingTests : GameTest
{
    static string Question(string lesson) =>
        (string)JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "training", lesson + ".json")))["SudokuQuestion"];

    /// <summary>The board's digits as 81 characters, 0 for anything else.</summary>
    static string Board(string screen) =>
        string.Concat(screen.Split('\n').Skip(1).Take(9).SelectMany(l => l.Split(' ')).Select(c => c.Length == 1 && c != "." ? c : "0"));

    [Fact]
    public void StartShowsTheFirstLessonWithThePulsingIcon()
    {
        var screen = Host.Run("scene Training");
        Assert.Equal(Question("1_1"), Board(screen));
        Assert.Contains("selected: 4 4", screen);
        Assert.Contains("needSolveIcon: cell 4 4, scale 1.0", screen);
        // After half a second the icon's scale must have grown to between 1.1 and 1.5, which shows
        // it pulses.
        Assert.Matches("needSolveIcon: cell 4 4, scale 1\\.[1-5]", Host.Run("wait 0.5"));
    }

    [Fact]
    public void TipsDrawOnThePanelWriteNotesShowTheAnswerAndLockInput()
    {
        Host.Run("scene Training");
        var screen = Host.Run("tips");
        Assert.Contains("TipsPanel0: circle (0.5, 0.5, 0, 0) lines 0 others 2", screen);
        Assert.Contains("TipsPanel1: circle (0.5, 0.5, 0, 0) lines 3 others 0", screen);
        var material = Scenes.Parts["TipsPanel0"].GetComponent<Image>().material;
        // Each range is in panel units, where a cell is 1/9 wide, so 0.056 is about half a cell
        // and 0.944 is one minus that. The centres 0.056 and 0.167 fall in the middles of columns
        // 0 and 1.
        Assert.Equal(0.056f, material.GetVector("_HorRange").x, 3);
        Assert.Equal(0.944f, material.GetVector("_HorRange").y, 3);
        Assert.Equal(new[] { 0.056f, 0.167f }, material.GetVectorArray("_OtherCenterPos").Select(v => (float)System.Math.Round(v.x, 3)));
        Assert.Equal(0.056f, material.GetFloat("_Radius"), 3);
        Assert.Equal(Color.red, material.GetColor("_Color"));
        Assert.Equal(Color.black, Scenes.Parts["TipsPanel1"].GetComponent<Image>().material.GetColor("_Color"));
        Assert.StartsWith("45679 ", screen.Split('\n')[1]);
        Assert.Equal("2 5 1 8 6 3 7 9 4", screen.Split('\n')[5]);
        Assert.DoesNotContain("needSolveIcon", screen);
        Host.Run("select 0 1");
        // After tips, selecting another cell and typing leave the selection at 4 4, so input is
        // locked.
        Assert.Contains("selected: 4 4", Host.Run("input 5"));
        Assert.Equal("2 5 1 8 6 3 7 9 4", Host.Run("clear").Split('\n')[5]);
    }

    [Fact]
    public void OnlyTheRightAnswerIsTaken()
    {
        Host.Run("scene Training");
        // The wrong digit shows the No text and leaves the cell empty, and the text is gone 1.5
        // seconds later.
        var screen = Host.Run("input 5");
        Assert.Contains("NoText: No", screen);
        Assert.Equal("2 5 1 8 . 3 7 9 4", screen.Split('\n')[5]);
        Assert.DoesNotContain("NoText", Host.Run("wait 1.5"));

        screen = Host.Run("input 6");
        Assert.Contains("YesText: Yes", screen);
        Assert.Equal("2 5 1 8 6 3 7 9 4", screen.Split('\n')[5]);
        Assert.DoesNotContain("needSolveIcon", screen);
        // Typing the answer a second time leaves the row unchanged.
        Assert.Equal("2 5 1 8 6 3 7 9 4", Host.Run("input 6").Split('\n')[5]);
    }

    [Fact]
    public void NextGoesThroughTheLessonsAndWrapsAround()
    {
        Host.Run("scene Training");
        Host.Run("tips");
        // Next removes the tips panels and loads the following lesson. The lessons run 1_1, 1_2,
        // 2_1, then wrap back to 1_1.
        var screen = Host.Run("next");
        Assert.Equal(Question("1_2"), Board(screen));
        Assert.DoesNotContain("TipsPanel", screen);
        Assert.Contains("needSolveIcon: cell 4 4", screen);
        Assert.Equal("NoText: No", Host.Run("input 1").Split('\n').Last(l => l.StartsWith("NoText")));
        Assert.Equal(Question("2_1"), Board(Host.Run("next")));
        Assert.Equal(Question("1_1"), Board(Host.Run("next")));
        Assert.Equal(Question("1_2"), Board(Host.Run("next")));
    }
}
