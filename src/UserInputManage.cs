/*
 * Drives cell selection and number entry on the sudoku screen. It keeps the nine input buttons'
 * colors in step with the selected cell, writes entries to SodokuModel.Model, checks for a win,
 * and records play history. A cell must be selected with SelectGridItem before UserEditorInput or
 * ClearCurrentGridItem do anything, and IsLockUserInput blocks all three. On leaving or quitting,
 * the model is saved into the save record that matches the active scene's name.
 */
using EnumMap;
using OpenCVForUnity;
using RalneDex.Common;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.UI.Button;

public class UserInputManage : Singleton<UserInputManage>
{

    public GameObject WinCanvas;
    public GameObject InputButtonsRoot;

    public GameObject LoadingSceneMask;

    /// <summary>
    /// The one selected cell, which is null until the first SelectGridItem call; the input methods
    /// use its Row and Column to index the model.
    /// </summary>
    protected GridItem currentSelectGridItem;

    public Color CurrentSelectInputColor;

    /// <summary>
    /// When true, ChangeInputNumButtonsMode ignores its argument and always uses mark mode.
    /// </summary>
    public bool IsLockInMarkState;

    private void Start()
    {
        IsLockUserInput = false;
        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    /// <summary>
    /// 防止窗口跳出导致的
    /// 误操作
    /// </summary>
    public bool IsLockUserInput { get; set; }



    /// <summary>
    /// 选择格子新的选择的格子
    /// </summary>
    /// <param name="newSelectedItem"></param>
    public void SelectGridItem(GridItem newSelectedItem)
    {
        if (IsLockUserInput)
        {
            return;
        }

        // Selecting the same cell again returns early, so button colors and help are not
        // refreshed.
        if (this.currentSelectGridItem == newSelectedItem)
        {
            return;
        }

        // Deselects the old cell before the new one is marked, so only one cell shows as selected.
        if (this.currentSelectGridItem != null)
        {
            this.currentSelectGridItem.Select(false);
        }
        this.currentSelectGridItem = newSelectedItem;
        newSelectedItem.Select(true);
        var inputArry = SodokuModel.Model.GetUserInputStringValue(currentSelectGridItem.Row, currentSelectGridItem.Column);

        // The first nine children of InputButtonsRoot are taken as the buttons for digits 1 to 9
        // in order; the ButtonEx may be on the child or on a descendant.
        for (int i = 0; i < 9; i++)
        {
            var child = InputButtonsRoot.transform.GetChild(i);
            var btnex = child.GetComponent<ButtonEx>();
            if (btnex == null)
            {
                btnex = child.GetComponentInChildren<ButtonEx>();
            }

            btnex.GetComponent<ButtonEx>().interactable = true;
            var btnImg = btnex.GetComponentInChildren<Image>();
            btnImg.color = Styles.Instance.InputBtnNormalColor;
            if (inputArry != null)
            {
                for (int j = 0; j < inputArry.Length; j++)
                {
                    // Each character is a digit of the cell's entry; for the entry "37" the
                    // indexes are 2 and 6, so buttons 3 and 7 get the touched color.
                    var inputNum = inputArry[j] - '0';
                    var idx = inputNum - 1;

                    if (idx == i)
                    {
                        btnImg.color = Styles.Instance.InputBtnIsTouched;
                    }
                }

            }
        }

        //设置按键为?,!
        if (SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column] == 0)
        {
            // For a non-question cell that already has an entry, the input mode is switched to
            // match whether that entry is stored as a note.
            if (inputArry!=null && inputArry.Length!=0)
            {
                SwitInputMode.Instance.SwitchInputMode(SodokuModel.Model.UserInputIsNoteMat[currentSelectGridItem.Row, currentSelectGridItem.Column]);
            }
        }

        //处理Help显示
        if (SolveHelper.Instance != null)
        {
            SolveHelper.Instance.ShowGridItemHelp(newSelectedItem);
        }
    }

    public void ChangeInputNumButtonsMode(bool isMarkMode)
    {
        // With IsLockInMarkState on, a request for normal mode still becomes mark mode.
        isMarkMode = IsLockInMarkState ? true : isMarkMode;
        for (int child = 0; child < 9; child++)
        {
            // Under each button's first child, child 0 is shown in normal mode and child 1 in mark
            // mode, and only one of them is active at a time.
            var childItem = InputButtonsRoot.transform.GetChild(child).GetChild(0);
            childItem.transform.GetChild(0).gameObject.SetActive(!isMarkMode);
            childItem.transform.GetChild(1).gameObject.SetActive(isMarkMode);
        }

        if (currentSelectGridItem != null)
        {
            // The selected cell is refreshed so its display follows the new mode.
            currentSelectGridItem.SetInputMode();
        }
    }

    public void ResetInputButtons()
    {

    }

    /// <summary>
    /// 判断当前提交输入的数字或标记。
    /// 如果是题目，那么不变更
    /// 用户输入的数字和标记（属于编辑模式）
    /// </summary>
    bool isQuestionItem()
    {
        // A missing selection counts as a question cell, so the input methods that call this
        // return without acting.
        if(currentSelectGridItem==null)
        {
            return true;
        }
        return SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column] != 0;
    }

    /// <summary>
    /// 用户使用OnclickListerner绑定此方法
    /// </summary>
    /// <param name="input"></param>
    public virtual void UserEditorInput(string input)
    {
        if (IsLockUserInput)
        {
            return;
        }

        if (currentSelectGridItem == null)
        {
            return;
        }

        if (isQuestionItem())
        {
            return;
        }

        string str;
        // AddtiveSetValue returns the cell's resulting string, and that string drives both the
        // button highlights and the model value below.
        str = currentSelectGridItem.AddtiveSetValue(
            new GridItemData()
            {
                Value = input,
                Color = Styles.Instance.UseInputNumColor
            }
            );

       

        //改变对应按键显示样式
        for (int i = 0; i < InputButtonsRoot.transform.childCount; i++)
        {
            var child = InputButtonsRoot.transform.GetChild(i);
            // Unlike the loops that use the first nine children, this reset touches only children
            // tagged Input_NumBtn.
            if (!child.CompareTag("Input_NumBtn"))
            {
                continue;
            }
       
            var btnex = child.GetComponent<ButtonEx>();
            if (btnex == null)
            {
                btnex = child.GetComponentInChildren<ButtonEx>();
            }
            var btnImg = btnex.GetComponentInChildren<Image>();
            btnImg.color = Styles.Instance.InputBtnNormalColor;

        }

        foreach (var item in str.ToArray())
        {
            // Each character must be '1' to '9' so the child index falls in 0 to 8; for example,
            // '5' gives index 4.
            var iidx = item - '0' - 1;
            var target = InputButtonsRoot.transform.GetChild(iidx);
            var targetbtnex = target.GetComponent<ButtonEx>();
            if (targetbtnex == null)
            {
                targetbtnex = target.GetComponentInChildren<ButtonEx>();
            }
            var targetbtnImg = targetbtnex.GetComponentInChildren<Image>();
            targetbtnImg.color = Styles.Instance.InputBtnIsTouched;
        }


        //赋值给模型
        SodokuModel.Model.UserInputMat[currentSelectGridItem.Row, currentSelectGridItem.Column] = str;



        CheckAndProcessWin();

        //处理Help显示
        if (SolveHelper.Instance != null)
        {
            SolveHelper.Instance.ShowGridItemHelp(currentSelectGridItem);
        }
    }

    /// <summary>
    /// 检查是否可以胜利并且处理
    /// </summary>
    public virtual void CheckAndProcessWin()
    {
        // On a win, WinCanvas is shown, and a play history row is added only when a current puzzle
        // exists; the counter is cast to int for UsedTime.
        if (SodokuModel.Model.IsWin())
        {
            WinCanvas.SetActive(true);
            var puzzle = AdventureManage.Instance.CurrentPuzzle;
            print(puzzle == null);
            if (puzzle != null)
            {
                print("插入记录");
                var timer = TimeCounter.Instance.GetCounter();
                AdventureManage.Db.AddPlayHis(
                    new SQLite4Unity3d.PlayHis
                    {
                        PuzzleID = puzzle.ID,
                        PuzzleStr = puzzle.PuzzleStr,
                        PuzzleDiffcult = puzzle.Diffcult,
                        UsedTime = (int)timer
                    });
            }

        }
    }

    /// <summary>
    /// Repeats the win branch of CheckAndProcessWin without calling IsWin.
    /// </summary>
    public void QuickWinForDEV()
    {
        WinCanvas.SetActive(true);
        var puzzle = AdventureManage.Instance.CurrentPuzzle;
        print(puzzle == null);
        if (puzzle != null)
        {

            print("插入记录");
            var timer = TimeCounter.Instance.GetCounter();
            AdventureManage.Db.AddPlayHis(
                new SQLite4Unity3d.PlayHis
                {
                    PuzzleID = puzzle.ID,
                    PuzzleStr = puzzle.PuzzleStr,
                    PuzzleDiffcult = puzzle.Diffcult,
                    UsedTime = (int)timer
                });
        }
    }

    /// <summary>
    /// 清除当前的格子。
    /// 该格子为用户输入的格子。
    /// </summary>
    public void ClearCurrentGridItem()
    {
        if (IsLockUserInput)
        {
            return;
        }

        if (isQuestionItem())
        {
            return;
        }

        //显示
        currentSelectGridItem.Clear();
        //业务模型中，清除数值
        SodokuModel.Model.UserInputMat[currentSelectGridItem.Row, currentSelectGridItem.Column] = string.Empty;


        //改变对应按键显示样式
        for (int i = 0; i < 9; i++)
        {
            // All nine buttons go back to the normal color because the cell no longer holds any
            // digits.
            var child = InputButtonsRoot.transform.GetChild(i);
            var btnex = child.GetComponent<ButtonEx>();
            if (btnex == null)
            {
                btnex = child.GetComponentInChildren<ButtonEx>();
            }
            var btnImg = btnex.GetComponentInChildren<Image>();
            btnImg.color = Styles.Instance.InputBtnNormalColor;

        }



    }

    /// <summary>
    /// 执行存储模型的方法
    /// 且跳转到指定场景
    /// </summary>
    public void SaveAndBackToMenu(string scenename)
    {
        // The model is saved before the async scene load starts, and LoadingSceneMask covers the
        // screen while the scene loads.
        save();
        LoadingSceneMask.SetActive(true);
        SceneManager.LoadSceneAsync(scenename);
    }

    public void OnApplicationQuit()
    {
        save();
    }

    void save()
    {
        var model = SodokuModel.Model;
        // The active scene's name selects the save record: "KillerSudoku" also stores the killer
        // puzzle id, "game" stores only the model, and any other scene saves nothing.
        if (SceneManager.GetActiveScene().name == "KillerSudoku")
        {
            var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
            data.UnStopModel = model;
            data.KillerSudokuPuzzleId = model.KillerPuzzleID;
            data.Save();

        }
        else if (SceneManager.GetActiveScene().name == "game")
        {
            var data = PlayerPrefHelper<SaveData>.GetData();
            data.UnStopModel = model;
            data.Save();
        }
      
    }
}
