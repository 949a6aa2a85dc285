/*
 * Builds each scene the host can load, creating objects and setting the fields their scripts read.
 * Build empties Parts and dispatches by name, with unknown names throwing. Every object comes from
 * Make, which records it in Parts by name, so a later object with the same name replaces the
 * earlier entry. Board serves four scene names: each gets a 9×9 grid of blocks and cells, nine
 * number buttons, win and loading canvases, a pen switch and a timer. The grid component and the
 * input manager vary by scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes: each builds the objects its scripts look up, with the fields the Unity inspector would set.
/// </summary>
public static class Scenes
{
    /// <summary>The scene's objects that the host's commands reach, by name, inactive ones included.</summary>
    public static readonly Dictionary<string, GameObject> Parts = new Dictionary<string, GameObject>();

    public static void Build(string name)
    {
        // Cleared first, so no object from the previous scene stays reachable.
        Parts.Clear();
        switch (name)
        {
            case "languageSelect":
                var start = Make("Start");
                start.AddComponent<languageSelect>();
                start.AddComponent<VersionUpdater>();
                break;
            // Three spellings lead to the menu; only "menu_cn" gives Chinese texts.
            case "menu": case "Menu": case "menu_cn": Menu(name == "menu_cn"); break;
            case "KillerSudoku": case "game": case "SudokuMaker": case "Training": Board(name); break;
            default: throw new ArgumentException("no scene named " + name);
        }
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        // Every object gets a RectTransform, so the casts in Board and Cell succeed.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        // Duplicate names overwrite: in the killer scene, Parts["AverageTime"] ends as the English
        // label, not its handler.
        Parts[name] = go;
        return go;
    }

    static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static void Menu(bool cn)
    {
        Label("Title", null, cn ? "杀手数独" : "Killer Sudoku");
        // Ranking starts hidden; it gets one record label per DifficultyEnum name, in declaration
        // order.
        var ranking = Make("Ranking", null, false);
        ranking.AddComponent<RankingList>().Records = Enum.GetNames(typeof(DifficultyEnum)).Select(d => Label(d, ranking.transform)).ToArray();
        var tip = Make("QuitTip", null, false);
        Label("QuitTipText", tip.transform, cn ? "再按一次退出" : "Press back again to quit");
        var wheel = Make("MenuWheel");
        wheel.AddComponent<Animator>();
        var listener = Make("MenuBtnListener").AddComponent<MenuBtnListener>();
        listener.Tips = tip;
        listener.MenuBtnShowGameObject = wheel;
        listener.FirstHideWindows = new[] { ranking };
        // These are the buttons that the host's "lang" command looks up by target language.
        Make("English").AddComponent<languageChange>().TargetLanguage = SystemLanguage.English;
        Make("Chinese").AddComponent<languageChange>().TargetLanguage = SystemLanguage.ChineseSimplified;
    }

    static void Board(string scene)
    {
        // These colours are read by GridInitial and by the host's screen dump; InputBtnIsTouched
        // marks a lit button.
        var styles = Make("Styles").AddComponent<Styles>();
        styles.UseInputNumColor = new Color(0, 0, 1);
        styles.QuestionNumColor = Color.black;
        styles.QuestionNumCellBgColor = new Color(0.9f, 0.9f, 0.9f);
        styles.InputBtnNormalColor = Color.white;
        styles.InputBtnIsTouched = new Color(1, 0.8f, 0);

        GameObject grid;
        // Only the killer scene gets the board material, the cage prefab and the translated stat
        // labels; its grid has no GridInitial.
        if (scene == "KillerSudoku")
        {
            var board = Make("Board");
            var material = new Material();
            material.SetFloat("_boundThickness", 0.02f);
            material.SetFloat("_bigSharpThickness", 0.01f);
            material.SetFloat("_smallSharpThickness", 0.005f);
            board.AddComponent<MeshRenderer>().sharedMaterial = material;
            var killer = board.AddComponent<KillerSudoku>();
            grid = Make("Grid_99", board.transform);
            killer.Grid_99 = grid.transform;
            var prefab = Make("SumGroup");
            prefab.AddComponent<LineRenderer>();
            prefab.AddComponent<sumGroupLine>().sumTxt = Make("Sum", prefab.transform).AddComponent<TextMeshPro>();
            killer.SubGroupPrefab = prefab;
            killer.DiffcultTitle = Make("Title").AddComponent<LevelTitleManage>();
            killer.DiffcultTitle.Name = Label("Difficulty", killer.DiffcultTitle.transform);
            killer.AverageUsedTimeRoot = Translated("AverageTime");
            killer.SolverCountRoot = Translated("Solvers");
        }
        else
        {
            // Other scenes name the grid by scene, and Training uses the training grid.
            grid = Make(scene == "Training" ? "grid_99_tranining" : "Grid");
            if (scene == "Training") grid.AddComponent<GridInitialForTraining>(); else grid.AddComponent<GridInitial>();
        }
        ((RectTransform)grid.transform).sizeDelta = new Vector2(900, 900);
        for (int i = 0; i < 9; i++)
        {
            var block = Make("Block" + i, grid.transform);
            // Blocks sit 300 apart with the top row first: i 0 goes to (-300, 300), i 4 to (0, 0)
            // and i 8 to (300, -300).
            block.transform.localPosition = new Vector3((i % 3 - 1) * 300, (1 - i / 3) * 300);
            // The cells are made in child order, which GridInitial reads through
            // GetChild(i).GetChild(j).
            for (int j = 0; j < 9; j++) Cell(block.transform, j, scene == "Training");
        }

        var buttons = Make("InputButtons");
        for (int d = 1; d <= 9; d++)
        {
            var button = Make("Button" + d, buttons.transform);
            button.tag = "Input_NumBtn";
            button.AddComponent<Image>();
            button.AddComponent<ButtonEx>();
            var faces = Make("Faces", button.transform);
            Make("Number", faces.transform);
            // Each button's note face starts hidden and its number face shown.
            Make("Note", faces.transform, false);
        }
        Make("Clear", buttons.transform);

        var win = Make("WinCanvas", null, false);
        win.AddComponent<UsedTime>().TimeText = Label("WinTime", win.transform);
        var loading = Make("Loading", null, false);
        // The training manager is made first, so the else branch reuses it instead of adding a
        // second InputManage.
        var training = scene == "Training" ? Make("InputManage").AddComponent<UserInputManageForTraining>() : null;
        if (scene == "SudokuMaker")
        {
            var maker = Make("InputManage").AddComponent<UserInputManageSudokuMaker>();
            maker.WinCanvas = win;
            maker.InputButtonsRoot = buttons;
            maker.LoadingSceneMask = loading;
        }
        else
        {
            var manager = training ?? Make("InputManage").AddComponent<UserInputManage>();
            manager.WinCanvas = win;
            manager.InputButtonsRoot = buttons;
            manager.LoadingSceneMask = loading;
        }
        if (training != null)
        {
            training.Yes = Answer("Yes");
            training.No = Answer("No");
            training.WhenWin = new UserInputManageForTraining.WinCallBack();
            training.WhenWin.AddListener(grid.GetComponent<GridInitialForTraining>().WhenWin);
            var tips = Make("Tips");
            // Three hidden panels under "Tips", which the host's screen dump finds by that parent
            // name.
            for (int i = 0; i < 3; i++) Make("TipsPanel" + i, tips.transform, false).AddComponent<Image>();
            var manage = Make("TrainingManage").AddComponent<TrainingManage>();
            Make("TrainingData", manage.transform).AddComponent<TrainingData>();
        }

        // The pen image also carries the switch; the host reports notes mode when its colour
        // equals MarkModePenColor.
        var pen = Make("Pen").AddComponent<Image>();
        var switcher = pen.gameObject.AddComponent<SwitInputMode>();
        switcher.Pen = pen;
        switcher.NormalPenColor = Color.black;
        switcher.MarkModePenColor = Color.red;
        Make("SolveHelper").AddComponent<SolveHelper>().HelpText = Label("Help", null);
        Make("Timer").AddComponent<TimeCounter>();
        // The listener's board branch saves through UserInputManage, which the maker does not have.
        if (scene != "SudokuMaker") Make("MenuBtnListener").AddComponent<MenuBtnListener>().FirstHideWindows = new[] { win };
        // After the board, so that the board fills both languages' texts before one is hidden.
        Make("Language").AddComponent<LocalLanguageSetter>();
    }

    static void Cell(Transform block, int j, bool withIcon)
    {
        var cell = Make("Cell" + j, block);
        // Cells are spaced 100 apart within their block, by the same layout as the blocks.
        cell.transform.localPosition = new Vector3((j % 3 - 1) * 100, (1 - j / 3) * 100);
        ((RectTransform)cell.transform).sizeDelta = new Vector2(100, 100);
        cell.AddComponent<Image>().sprite = new Sprite { rect = new Rect(0, 0, 100, 100) };
        var item = cell.AddComponent<GridItem>();
        item.MainText = Label("Text", cell.transform);
        item.MarkText = Label("Marks", cell.transform);
        item.SelectedColor = new Color(0.6f, 0.8f, 1);
        // Only Training cells get the icon, and it starts hidden.
        if (withIcon) Make("needSolveIcon", cell.transform, false).AddComponent<UIScale>();
    }

    /// <summary>
    /// Gives the handler CN and EN children, each holding a label with the same name, for the
    /// language setter to switch.
    /// </summary>
    static LocalLanguageHandler Translated(string name)
    {
        var handler = Make(name).AddComponent<LocalLanguageHandler>();
        handler.CN = Make(name + "CN", handler.transform);
        Label(name, handler.CN.transform);
        handler.EN = Make(name + "EN", handler.transform);
        Label(name, handler.EN.transform);
        return handler;
    }

    static GameObject Answer(string text)
    {
        // The answer object starts hidden, and its label shows its own name.
        var answer = Make(text, null, false);
        answer.AddComponent<UIScaleAndDismiss>();
        Label(text + "Text", answer.transform, text);
        return answer;
    }
}
