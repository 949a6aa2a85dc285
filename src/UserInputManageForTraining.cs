/*
 * Checks input on the training board. On the cell to solve, a wrong digit shows the No mark and
 * goes no further, while the right digit shows Yes, fires WhenWin and then goes on to the base
 * input handling. CheckAndProcessWin locks input after the right digit, and ForNewStart unlocks it
 * for the next lesson.
 */
using System;
using RalneDex.Common;
using UnityEngine;
using UnityEngine.Events;

public class UserInputManageForTraining : UserInputManage
{
    public GameObject Yes;
    public GameObject No;
    public WinCallBack WhenWin;

    private string theInput;
    public override void UserEditorInput(string input)
    {
        if (IsLockUserInput) return;

        // Saved so that CheckAndProcessWin can compare the same input later.
        this.theInput = input;

        var grid = Singleton<GridInitial>.Instance as GridInitialForTraining;
        if (grid.NeedSolveGridItemGameObject == this.currentSelectGridItem.gameObject)
        {

            if (Singleton<TrainingManage>.Instance.CurrentTrainingData.Answer.ToString() == this.theInput)
            {
                Yes.gameObject.SetActive(true);
                Yes.GetComponent<UIScaleAndDismiss>().Begin();

                this.WhenWin.Invoke();
            }
            else
            {
                No.gameObject.SetActive(true);
                No.GetComponent<UIScaleAndDismiss>().Begin();
                // Returning here keeps a wrong digit out of the grid, because the base handler
                // never sees it.
                return;
            }
        }
        //可以基类先调用，上述的操作中断输入
        base.UserEditorInput(input);

    }

    public override void CheckAndProcessWin()
    {
        var grid = Singleton<GridInitial>.Instance as GridInitialForTraining;
        if (grid.NeedSolveGridItemGameObject == this.currentSelectGridItem.gameObject)
        {
            if (Singleton<TrainingManage>.Instance.CurrentTrainingData.Answer.ToString() == this.theInput)
            {
                // The base win check is not called. Training ends only by locking input once the
                // target cell holds the answer.
                IsLockUserInput = true;//锁住输入
            }
            else
            {
                return;
            }
        }
    }

    public void ForNewStart()
    {
        IsLockUserInput = false;
    }

    [Serializable]
    public class WinCallBack : UnityEvent { }
}
