using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// 提示: shows the digits still possible in the selected cell.
/// </summary>
public class SolveHelper : MonoBehaviour
{
    public static SolveHelper Instance;
    public TextMeshProUGUI HelpText;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// The digits that no other cell of the same row, column or box holds.
    /// </summary>
    public void ShowGridItemHelp(GridItem item)
    {
        var model = SodokuModel.Model;
        var cells = Enumerable.Range(0, 9).SelectMany(i => new[]
        {
            new { Row = item.Row, Column = i },
            new { Row = i, Column = item.Column },
            new { Row = item.Row / 3 * 3 + i / 3, Column = item.Column / 3 * 3 + i % 3 }
        });
        var used = cells.Where(c => c.Row != item.Row || c.Column != item.Column).Select(c => model.GetNumber(c.Row, c.Column));
        HelpText.text = string.Join(" ", Enumerable.Range(1, 9).Except(used));
    }
}
