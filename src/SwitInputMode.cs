/*
 * Toggles or sets mark-input mode and recolours the Pen image to match. Both paths first look for
 * a UserInputManageSudokuMaker in the scene. Only when none exists do they act on the
 * UserInputManage singleton, changing its IsLockInMarkState flag and its number-button mode.
 */
using RalneDex.Common;
using UnityEngine;
using UnityEngine.UI;

public class SwitInputMode : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run; if several
    /// instances exist, the last one to start is kept.
    /// </summary>
    public static SwitInputMode Instance;
    public Image Pen;
    public Color NormalPenColor;
    public Color MarkModePenColor;
    void Start()
    {
        Instance = this;
    }

    public void SwitchInputMode()
    {
        var maker = FindObjectOfType<UserInputManageSudokuMaker>();
        if (maker != null)
        {
            // The bool overload updates the maker and the pen colour, so returning here skips the
            // singleton path.
            SwitchInputMode(!maker.IsLockInMarkState);
            return;
        }
        // The flag is flipped first, and the new value is then passed on, so the buttons and the
        // pen follow the flipped state.
        Singleton<UserInputManage>.Instance.IsLockInMarkState = !Singleton<UserInputManage>.Instance.IsLockInMarkState;
        Singleton<UserInputManage>.Instance.ChangeInputNumButtonsMode(Singleton<UserInputManage>.Instance.IsLockInMarkState);
        if(Singleton<UserInputManage>.Instance.IsLockInMarkState)
        {
            Pen.color = MarkModePenColor;
        }
        else
        {
            Pen.color = NormalPenColor;
        }
    }
    /// <summary>
    /// Sets the mode explicitly instead of toggling it; FindObjectOfType searches the scene on
    /// every call.
    /// </summary>
    public void SwitchInputMode(bool InMarkMode)
    {
        var maker = FindObjectOfType<UserInputManageSudokuMaker>();
        if (maker != null)
        {
            maker.IsLockInMarkState = InMarkMode;
            maker.ChangeInputNumButtonsMode(InMarkMode);
        }
        else
        {
            Singleton<UserInputManage>.Instance.IsLockInMarkState = InMarkMode;
            Singleton<UserInputManage>.Instance.ChangeInputNumButtonsMode(InMarkMode);
        }
        if (InMarkMode)
        {
            Pen.color = MarkModePenColor;
        }
        else
        {
            Pen.color = NormalPenColor;
        }
    }
}
