using RalneDex.Common;
using UnityEngine;

/// <summary>
/// 颜色设置, set in the scene.
/// </summary>
public class Styles : Singleton<Styles>
{
    public Color UseInputNumColor;
    public Color QuestionNumColor;
    public Color QuestionNumCellBgColor;
    public Color InputBtnNormalColor;
    public Color InputBtnIsTouched;
}
