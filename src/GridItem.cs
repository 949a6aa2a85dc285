using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个格子: shows the cell's number in MainText, or its notes in MarkText.
/// </summary>
public class GridItem : MonoBehaviour
{
    public int Row;
    public int Column;
    public TextMeshProUGUI MainText;
    public TextMeshProUGUI MarkText;
    public Color SelectedColor;

    private Color normalColor;
    private bool isMarkMode;

    /// <summary>
    /// 选中时高亮，取消时恢复原来的颜色
    /// </summary>
    public void Select(bool isSelected)
    {
        var image = GetComponent<Image>();
        if (isSelected)
        {
            normalColor = image.color;
            image.color = SelectedColor;
            SetInputMode();
        }
        else
        {
            image.color = normalColor;
        }
    }

    /// <summary>
    /// Follows the input manager's mark state: in it, input toggles notes.
    /// </summary>
    public void SetInputMode()
    {
        var maker = FindObjectOfType<UserInputManageSudokuMaker>();
        var inputManage = FindObjectOfType<UserInputManage>();
        isMarkMode = maker != null ? maker.IsLockInMarkState : inputManage != null && inputManage.IsLockInMarkState;
    }

    /// <summary>
    /// 标记模式下切换该数字的标记，否则设置数字（同一数字再次输入则清除）。返回格子的全部内容。
    /// </summary>
    public string AddtiveSetValue(GridItemData data)
    {
        string content;
        if (isMarkMode)
        {
            var marks = MarkText.text;
            content = marks.Contains(data.Value) ? marks.Replace(data.Value, string.Empty) : new string((marks + data.Value).OrderBy(c => c).ToArray());
            SetValue(content);
        }
        else
        {
            content = MainText.text == data.Value ? string.Empty : data.Value;
            ClearMarkValues();
            MainText.text = content;
            MainText.color = data.Color;
            MainText.gameObject.SetActive(true);
        }
        SodokuModel.Model.UserInputIsNoteMat[Row, Column] = isMarkMode && content.Length > 0;
        return content;
    }

    /// <summary>
    /// Shows a string of notes in place of the number.
    /// </summary>
    public void SetValue(string marks)
    {
        MainText.text = string.Empty;
        MarkText.text = marks;
    }

    public void ClearMarkValues()
    {
        MarkText.text = string.Empty;
    }

    public void Clear()
    {
        MainText.text = string.Empty;
        ClearMarkValues();
    }
}
