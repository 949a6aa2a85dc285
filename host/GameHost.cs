/*
 * Drives the game from typed commands: Scenes.Build is handed to EngineStandIn before boot, so
 * each scene it loads is made of the objects that file builds. Run splits a command into words,
 * and Execute maps the first word to a call on whatever the scene holds, preferring the sudoku
 * maker's input manager when one exists. Settle then runs frames, and Screen prints the board and
 * every other text as lines. A command that throws is reported as an error line, not raised, so
 * the session goes on.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using OpenCVForUnity;
using RalneDex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player: loads the start scene, turns typed commands into the clicks and keys that the
/// scene's buttons and the device would send, lets a frame pass, and shows the screen as text.
/// </summary>
public class GameHost
{
    const string StartScene = "languageSelect";
    /// <summary>
    /// A fixed frame length; when null, each Settle uses the real time since the previous one.
    /// </summary>
    readonly float? frameSeconds;
    readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// Clock seconds at the last Settle; it starts at zero, so the first real-time frame covers the
    /// time since the clock started.
    /// </summary>
    double lastFrame;

    /// <param name="frameSeconds">The length of each frame; without it, the real time since the last frame.</param>
    public GameHost(float? frameSeconds = null)
    {
        this.frameSeconds = frameSeconds;
        EngineStandIn.SceneBuilder = Scenes.Build;
        EngineStandIn.Boot(StartScene);
        Settle();
    }

    public bool HasQuit => EngineStandIn.HasQuit;

    void Settle(float? seconds = null)
    {
        var now = clock.Elapsed.TotalSeconds;
        // An explicit length from "wait" wins, then the fixed length, then real elapsed time.
        var length = seconds ?? frameSeconds ?? (float)(now - lastFrame);
        lastFrame = now;
        while (EngineStandIn.Frame(length)) length = frameSeconds ?? 0.02f;
    }

    /// <summary>Runs one command, lets a frame pass and returns what it printed, then the screen.</summary>
    public string Run(string command)
    {
        // A blank command leaves words empty, so words[0] throws and is reported as an error.
        var words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var output = new StringBuilder();
        try
        {
            Execute(words, output);
            // "wait" settles in its own steps, so it is not given a second frame here.
            if (words[0] != "wait") Settle();
        }
        catch (Exception e)
        {
            while (e.InnerException != null) e = e.InnerException;
            output.AppendLine("error: " + e.Message);
        }
        // Nothing is printed after a quit.
        if (!HasQuit) output.Append(Screen());
        return output.ToString();
    }

    static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();

    void Execute(string[] words, StringBuilder output)
    {
        // In a scene with neither manager, input is null, and the cell commands throw and are
        // reported.
        var maker = Find<UserInputManageSudokuMaker>();
        var input = Find<UserInputManage>();
        switch (words[0])
        {
            case "scene": ChangeScene.Instance.ChangeSceneByName(words[1]); break;
            case "select":
                // Takes the first cell at the given row and column; with no match, First throws.
                var cell = UnityEngine.Object.FindObjectsOfType<GridItem>()
                    .First(g => g.Row == int.Parse(words[1]) && g.Column == int.Parse(words[2]));
                if (maker != null) maker.SelectGridItem(cell); else input.SelectGridItem(cell);
                break;
            case "input": if (maker != null) maker.UserEditorInput(words[1]); else input.UserEditorInput(words[1]); break;
            case "pen": Find<SwitInputMode>().SwitchInputMode(); break;
            case "clear": if (maker != null) maker.ClearCurrentGridItem(); else input.ClearCurrentGridItem(); break;
            case "harder": Find<KillerSudoku>().ChangePuzzle(true); break;
            case "same": Find<KillerSudoku>().ChangePuzzle(false); break;
            case "easier": Find<KillerSudoku>().ChangePuzzleMoreEasy(); break;
            case "back":
                var killer = Find<KillerSudoku>();
                if (killer != null) killer.BackMenu();
                else if (maker != null) maker.SaveAndBackToMenu("menu");
                else input.SaveAndBackToMenu("menu");
                break;
            case "quickwin": input.QuickWinForDEV(); break;
            // Outside Training the "as" cast gives null, so "tips" throws there.
            case "tips": (Singleton<GridInitial>.Instance as GridInitialForTraining).ShowTips(); break;
            case "next":
                (Singleton<GridInitial>.Instance as GridInitialForTraining).ForNewStart();
                ((UserInputManageForTraining)input).ForNewStart();
                break;
            // Only the menu builds "Ranking"; in other scenes the lookup throws.
            case "ranking": Scenes.Parts["Ranking"].SetActive(true); break;
            case "lang":
                // Any word other than "cn" selects English.
                var language = words[1] == "cn" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
                UnityEngine.Object.FindObjectsOfType<languageChange>().First(l => l.TargetLanguage == language).Change();
                SceneManager.LoadScene(StartScene);
                break;
            // "back" sends Escape; any other word sends the Menu key.
            case "key": EngineStandIn.PressKey(words[1] == "back" ? KeyCode.Escape : KeyCode.Menu); break;
            case "wait":
                // Steps of at most 0.1 seconds, stopping early on quit; "wait 0.25" settles 0.1,
                // 0.1, then about 0.05. The invariant culture parses "0.25" in any locale.
                for (var left = float.Parse(words[1], CultureInfo.InvariantCulture); left > 0 && !HasQuit; left -= 0.1f) Settle(Math.Min(0.1f, left));
                break;
            case "cages": Cages(output); break;
            case "findgrid": FindGridIn(words[1], words[2]); break;
            case "quit": Application.Quit(); break;
            default: output.AppendLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Prints each cage that has cells, with its sum text, its cells and its outline points.
    /// </summary>
    static void Cages(StringBuilder output)
    {
        foreach (var cage in UnityEngine.Object.FindObjectsOfType<sumGroupLine>().Where(c => c.group.Count > 0))
        {
            var line = cage.GetComponent<LineRenderer>();
            // Each cell is printed as 8 minus x, then y, so x 0 prints as 8; outline points drop
            // z.
            output.AppendLine($"cage {cage.sumTxt.text}: cells {string.Join(" ", cage.group.Select(v => $"{8 - v.x},{v.y}"))}" +
                $" outline {string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => (Vector2)line.GetPosition(i)))}");
        }
    }

    /// <summary>
    /// Reads the image as BGR and converts it to RGBA for FindSudokuGrid, which runs on a temporary
    /// FindGrid object. Whatever is left in the RGBA mat is converted back to BGR and written to
    /// outPath.
    /// </summary>
    static void FindGridIn(string inPath, string outPath)
    {
        var image = Imgcodecs.imread(inPath);
        var rgba = new Mat();
        Imgproc.cvtColor(image, rgba, Imgproc.COLOR_BGR2RGBA);
        var finder = new GameObject("FindGrid").AddComponent<FindGrid>();
        finder.FindSudokuGrid(rgba);
        UnityEngine.Object.Destroy(finder.gameObject);
        Imgproc.cvtColor(rgba, image, Imgproc.COLOR_RGBA2BGR);
        Imgcodecs.imwrite(outPath, image);
    }

    /// <summary>The scene's name, the board, the number buttons, then every other active text.</summary>
    public string Screen()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} ==\n");
        var cells = UnityEngine.Object.FindObjectsOfType<GridItem>().OrderBy(c => c.Row).ThenBy(c => c.Column).ToList();
        // The board is drawn only when exactly 81 cells exist.
        if (cells.Count == 81)
        {
            // Each cell shows its notes in brackets, else its number without tags, else a dot.
            for (int r = 0; r < 9; r++)
                screen.AppendLine(string.Join(" ", cells.Skip(r * 9).Take(9).Select(c =>
                    c.MarkText.text != "" ? $"[{c.MarkText.text}]" : Plain(c.MainText.text) is var t && t != "" ? t : ".")));
            // The selected cell is the one whose image colour equals its SelectedColor.
            var selected = cells.FirstOrDefault(c => c.GetComponent<Image>().color.Equals(c.SelectedColor));
            if (selected != null) screen.AppendLine($"selected: {selected.Row} {selected.Column}");
            // A digit counts as lit when its button's colour equals the touched style; a missing
            // button yields null, and the "== true" test drops it.
            var lit = Enumerable.Range(1, 9).Where(d => GameObject.Find("Button" + d)?.GetComponent<Image>().color.Equals(Styles.Instance.InputBtnIsTouched) == true);
            var pen = Find<SwitInputMode>();
            screen.AppendLine($"buttons: {string.Join(" ", lit)}; pen: {(pen.Pen.color.Equals(pen.MarkModePenColor) ? "notes" : "numbers")}");
        }
        foreach (var icon in UnityEngine.Object.FindObjectsOfType<UIScale>())
        {
            var cell = icon.GetComponentInParent<GridItem>();
            screen.AppendLine($"needSolveIcon: cell {cell.Row} {cell.Column}, scale {icon.transform.localScale.x:0.00}");
        }
        // Tips panels are the images whose parent is named "Tips"; their shader values are
        // printed.
        foreach (var panel in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.transform.parent?.name == "Tips"))
            screen.AppendLine($"{panel.name}: circle {panel.material.GetVector("_CenterPos")} lines {panel.material.GetInt("_LineFlag")} others {panel.material.GetInt("_OtherCircleCount")}");
        var texts = UnityEngine.Object.FindObjectsOfType<TMP_Text>().Select(t => (t.gameObject, t.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.gameObject, t.text)));
        foreach (var (owner, text) in texts)
            if (owner.GetComponentInParent<GridItem>() == null && owner.GetComponentInParent<sumGroupLine>() == null && !string.IsNullOrEmpty(text))
                screen.AppendLine($"{owner.name}: {Plain(text).Replace("\n", " / ")}");
        return screen.ToString();
    }

    /// <summary>
    /// Strips anything between angle brackets; null becomes empty.
    /// </summary>
    static string Plain(string text) => Regex.Replace(text ?? "", "<[^>]*>", "");
}
