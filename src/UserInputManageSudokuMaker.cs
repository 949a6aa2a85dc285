/*
 * Handles cell selection and digit entry for the sudoku maker, where each digit entered is written
 * directly into SodokuModel.Model.QuestionNumMat as a given number. Selecting a cell highlights
 * the input buttons for the digits it holds, and entering or clearing a digit updates both the
 * cell and those highlights. IsLockUserInput blocks selection, entry and clearing.
 * SaveAndBackToMenu stores the model as the unfinished game before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using DG.Tweening;
using UnityEngine.Advertisements;
using RalneDex.Common;

public class UserInputManageSudokuMaker:Singleton<UserInputManageSudokuMaker>
{
    public GameObject WinCanvas;
    public GameObject InputButtonsRoot;
    public GameObject LoadingSceneMask;
    protected GridItem currentSelectGridItem;

    public Color CurrentSelectInputColor;
    public bool IsLockUserInput { get; set; }
    public bool IsLockInMarkState = false;

    private void Start ()
    {
        IsLockUserInput = false;
        // Keeps the screen from dimming while this screen is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// 某格子被选择后调用
    /// </summary>
    /// <param name="newSelectedItem"></param>
    public void SelectGridItem(GridItem newSelectedItem)
    {
        if (IsLockUserInput) return;
        // Reselecting the same cell returns early, so its selection and highlights stay as they
        // are.
        if (currentSelectGridItem == newSelectedItem)
            return;
        
        if (currentSelectGridItem != null)
        {
            currentSelectGridItem.Select(false);
        }
        currentSelectGridItem = newSelectedItem;
        newSelectedItem.Select(true);

        string currentInputValue = SodokuModel.Model.GetUserInputStringValue(currentSelectGridItem.Row, currentSelectGridItem.Column);
        var currentQuestion = SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column];
        // An empty entry falls back to the given number as text; for an empty cell that is "0",
        // which maps to button index -1 and highlights nothing.
        if(string.IsNullOrEmpty(currentInputValue))
        {
            currentInputValue = currentQuestion.ToString();
        }

        // The first nine children of InputButtonsRoot are taken as the buttons for digits 1 to 9;
        // each is reset, then marked if its digit is in the cell string, so "358" marks indices 2,
        // 4 and 7.
        for (var i = 0; i < 9; i++)
        {
            var btnTrans = InputButtonsRoot.transform.GetChild(i);
            var btn = btnTrans.GetComponent<ButtonEx>();
            if (btn == null)
            {
                btn = btnTrans.GetComponentInChildren<ButtonEx>();
            }
            btn.GetComponent<ButtonEx>().interactable = true;
            var img = btn.GetComponentInChildren<Image>();
            img.color = Singleton<Styles>.Instance.InputBtnNormalColor;
            if (currentInputValue != null)
            {
                for (var j = 0; j < currentInputValue.Length; j++)
                {
                    var val = currentInputValue[j] - '0';
                    var btnIndex = val - 1;
                    if (btnIndex == i)
                    {
                        img.color = Singleton<Styles>.Instance.InputBtnIsTouched;
                    }
                }
            }
        }
        if(SolveHelper.Instance != null)
        {
            SolveHelper.Instance.ShowGridItemHelp(newSelectedItem);
        }
    }
    /// <summary>
    /// 更改按钮模式
    /// </summary>
    /// <param name="isMarkMode"></param>
    public void ChangeInputNumButtonsMode(bool isMarkMode)
    {
        // While IsLockInMarkState is set, the buttons stay in mark mode whatever is requested.
        isMarkMode = IsLockInMarkState ? true : isMarkMode;
        //改按钮状态
        for (int i = 0; i < 9; i++)
        {
            var btns = InputButtonsRoot.transform.GetChild(i).GetChild(0);
            // Each button's first child holds the normal face at index 0 and the mark face at
            // index 1; exactly one is shown.
            btns.transform.GetChild(0).gameObject.SetActive(!isMarkMode);
            btns.transform.GetChild(1).gameObject.SetActive(isMarkMode);
        }
        //改当前格子模式
        if (currentSelectGridItem != null)
        {
            currentSelectGridItem.SetInputMode();
        }
    }

    public void ResetInputButtons()
    {
    }

    /// <summary>
    /// No selection counts as a question cell, as does a selected cell with a nonzero given number.
    /// </summary>
    bool isQuestionItem()
    {
        if (currentSelectGridItem == null)
        {
            return true;
        }
        return SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column] != 0;
    }
    public virtual void UserEditorInput(string input)
    {
        if (IsLockUserInput) return;
        if (currentSelectGridItem == null) return;

        // AddtiveSetValue returns the cell's resulting string, which drives the button highlights
        // and the stored given below.
        var value = currentSelectGridItem.AddtiveSetValue(new GridItemData
        {
            Value = input,
            Color = Singleton<Styles>.Instance.UseInputNumColor
        });
        for (int i = 0; i < InputButtonsRoot.transform.childCount; i++)
        {
            var inputBtnTrans = InputButtonsRoot.transform.GetChild(i);
            // Only children tagged Input_NumBtn are reset; other children of the root keep their
            // color.
            if (!inputBtnTrans.CompareTag("Input_NumBtn")) continue;

            var btn = inputBtnTrans.GetComponent<ButtonEx>();
            if (btn == null)
            {
                btn = inputBtnTrans.GetComponentInChildren<ButtonEx>();
            }
            var img = btn.GetComponentInChildren<Image>();
            img.color = Singleton<Styles>.Instance.InputBtnNormalColor;
        }
        foreach (var val in value.ToArray())
        {
            // Each character picks button digit minus one, so '7' highlights child 6.
            var btnIndex = val - '0' - 1;
            var btnTrans = InputButtonsRoot.transform.GetChild(btnIndex);
            var actionBtn = btnTrans.GetComponent<ButtonEx>();
            if (actionBtn == null)
            {
                actionBtn = btnTrans.GetComponentInChildren<ButtonEx>();
            }
            var img = actionBtn.GetComponentInChildren<Image>();
            img.color = Singleton<Styles>.Instance.InputBtnIsTouched;
        }
        // A cleared cell, or one that holds notes, is stored as 0, which is how QuestionNumMat marks
        // an empty cell; otherwise the entry is a single digit.
        if(string.IsNullOrEmpty(value) || SodokuModel.Model.UserInputIsNoteMat[currentSelectGridItem.Row, currentSelectGridItem.Column])
        {
            value = "0";
        }
        SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column] = int.Parse(value);
    }

    public void ClearCurrentGridItem()
    {
        if (IsLockUserInput) return;
        // Every digit in the maker sits in QuestionNumMat, so any selected cell can be cleared.
        if (currentSelectGridItem == null) return;
        currentSelectGridItem.Clear();
        // The cell view, its user string and its given are all cleared.
        SodokuModel.Model.UserInputMat[currentSelectGridItem.Row, currentSelectGridItem.Column] = string.Empty;
        SodokuModel.Model.QuestionNumMat[currentSelectGridItem.Row, currentSelectGridItem.Column] = 0;

        for (int i = 0; i < 9; i++)
        {
            var btnTrans = InputButtonsRoot.transform.GetChild(i);
            var btn = btnTrans.GetComponent<ButtonEx>();
            if (btn == null)
            {
                btn = btnTrans.GetComponentInChildren<ButtonEx>();
            }
            var img = btn.GetComponentInChildren<Image>();
            img.color = Singleton<Styles>.Instance.InputBtnNormalColor;
        }
    }
    /// <summary>
    /// 从结束面板返回菜单
    /// </summary>
    public void SaveAndBackToMenu(string scenename)
    {
        //记录存档
        var data = PlayerPrefHelper<SaveData>.GetData();
        // The model goes into SaveData as the unfinished game, and the loading mask is shown
        // before the asynchronous scene load begins.
        var model = SodokuModel.Model;
        data.UnStopModel = model;
        data.Save();//操作类自己存储需要保存的数据
        LoadingSceneMask.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenename);
    }
}
