/// <summary>
/// The number buttons' button.
/// </summary>
public class ButtonEx : UnityEngine.UI.Button
{
}
