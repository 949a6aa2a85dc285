using RalneDex.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 经典数独的棋盘: its children are nine blocks of nine cells, in row-major order.
/// </summary>
public class GridInitial : Singleton<GridInitial>
{
    /// <summary>
    /// Restores the unfinished classic board, or takes a random puzzle of the saved difficulty and restarts the timer.
    /// </summary>
    public virtual void Start()
    {
        var data = PlayerPrefHelper<SaveData>.GetData();
        var model = data.UnStopModel;
        var isNew = model == null || model.IsWin();
        if (isNew)
        {
            var puzzle = AdventureManage.Db.GetRandomOnePuzzle(data.Difficulty);
            model = new SodokuModel();
            model.Initial(puzzle.PuzzleStr, puzzle.ID, puzzle.Diffcult);
        }
        // The win is recorded against this puzzle.
        AdventureManage.Instance.CurrentPuzzle = AdventureManage.Db.GetPuzzle(model.PuzzleID);
        SodokuModel.Model = model;
        initial(model);
        if (isNew)
        {
            Singleton<TimeCounter>.Instance.RestartCounter();
        }
    }

    /// <summary>
    /// Shows the model on this board's cells, then starts the timer.
    /// </summary>
    public void initial(SodokuModel model)
    {
        Singleton<UserInputManage>.Instance.ResetInputButtons();
        var styles = Singleton<Styles>.Instance;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                var cell = transform.GetChild(i).GetChild(j);
                var gridItem = cell.GetComponent<GridItem>();
                gridItem.Row = i / 3 * 3 + j / 3;
                gridItem.Column = i % 3 * 3 + j % 3;
                gridItem.ClearMarkValues();
                var value = model.GetUserInputStringValue(gridItem.Row, gridItem.Column);
                var question = model.QuestionNumMat[gridItem.Row, gridItem.Column];
                if (question != 0)
                {
                    gridItem.MainText.text = question.ToString();
                    gridItem.MainText.color = styles.QuestionNumColor;
                    cell.GetComponent<Image>().color = styles.QuestionNumCellBgColor;
                }
                else if (model.UserInputIsNoteMat[gridItem.Row, gridItem.Column])
                {
                    gridItem.SetValue(value);
                }
                else
                {
                    gridItem.MainText.text = value;
                    gridItem.MainText.color = styles.UseInputNumColor;
                }
                gridItem.MainText.gameObject.SetActive(true);
            }
        }
        Singleton<TimeCounter>.Instance.StartCounter();
    }
}
