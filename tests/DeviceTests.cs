/*
 * Checks behaviour that spans runs and keys: the language comes from a saved choice or the system.
 * The saved classic game is dropped once when the "Updated" key is missing. The back and menu keys
 * close dialogs, leave boards and quit. The killer board's timer resumes after a scene change.
 * Each test steers the game with host commands and then reads PlayerPrefs-backed save data and
 * singletons.
 */
using UnityEngine;
using Xunit;

public class DeviceTests : GameTest
{
    [Fact]
    public void LanguageComesFromTheSavedChoiceElseTheSystem()
    {
        Assert.Contains("Title: Killer Sudoku", Host.Screen());
        Application.systemLanguage = SystemLanguage.ChineseTraditional;
        // With no saved choice, a Chinese system language gives the Chinese menu. "lang en" saves
        // a choice that the next restart keeps despite the system language.
        Restart();
        Assert.Contains("== menu_cn ==", Host.Screen());
        var screen = Host.Run("lang en");
        Assert.Contains("== menu ==", screen);
        Assert.Contains("Title: Killer Sudoku", screen);
        Restart();
        Assert.Contains("== menu ==", Host.Screen());
        Assert.Contains("Title: 杀手数独", Host.Run("lang cn"));
        Assert.Contains("Difficulty: 简单", Host.Run("scene KillerSudoku"));
        Assert.True(Scenes.Parts["SolversCN"].activeSelf);
        Assert.False(Scenes.Parts["SolversEN"].activeSelf);
    }

    [Fact]
    public void FirstStartForgetsTheSavedClassicGameOnce()
    {
        Host.Run("scene game");
        Host.Run("back");
        Restart();
        Assert.NotNull(PlayerPrefHelper<SaveData>.GetData().UnStopModel);
        // As on the first start after an update.
        PlayerPrefs.DeleteKey("Updated");
        Restart();
        Assert.Null(PlayerPrefHelper<SaveData>.GetData().UnStopModel);
        Host.Run("scene game");
        Host.Run("back");
        Restart();
        Assert.NotNull(PlayerPrefHelper<SaveData>.GetData().UnStopModel);
    }

    [Fact]
    public void BackKeyClosesDialogsLeavesBoardsAndQuitsOnSecondPress()
    {
        Host.Run("ranking");
        // Unlimited mode is set first, so the back key's drop to Low is visible.
        RenderChangingDetecter.Instance.RenderingChange((int)CameraRenderReflashMode.UnLimited);
        var screen = Host.Run("key back");
        Assert.DoesNotContain("VeryEasy", screen);
        Assert.DoesNotContain("QuitTip", screen);
        Assert.Equal(CameraRenderReflashMode.Low, RenderChangingDetecter.Instance.Mode);

        Assert.Contains("QuitTipText: Press back again to quit", Host.Run("key back"));
        // The tip is gone after 3.5 s, so the next back press shows it again rather than quitting.
        Assert.DoesNotContain("QuitTip", Host.Run("wait 3.5"));
        Assert.Contains("QuitTipText", Host.Run("key back"));
        Host.Run("key menu");
        Assert.Equal(new[] { "switch" }, Scenes.Parts["MenuWheel"].GetComponent<Animator>().Triggers);

        Host.Run("scene game");
        Host.Run("select 0 0");
        Host.Run("quickwin");
        // The first back closes the win dialog and the second leaves the board, which saves it.
        Assert.DoesNotContain("WinTime", Host.Run("key back"));
        Assert.Contains("== menu ==", Host.Run("key back"));
        Assert.NotNull(PlayerPrefHelper<SaveData>.GetData().UnStopModel);

        // Two presses in quick succession quit.
        Host.Run("key back");
        Host.Run("key back");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void BoardTimeResumesAfterTheSceneReturns()
    {
        Host.Run("scene KillerSudoku");
        Host.Run("wait 10");
        Host.Run("back");
        Host.Run("wait 5");
        Host.Run("scene KillerSudoku");
        // The 5 s spent in the menu are not counted: 10 s of play, with up to 1 s of frame slack.
        Assert.InRange(TimeCounter.Instance.GetCounter(), 10, 11);
        TimeCounter.Instance.RestartCounter();
        Assert.InRange(TimeCounter.Instance.GetCounter(), 0, 0.01f);
    }
}
