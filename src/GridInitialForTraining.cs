/*
 * Runs a training puzzle board. Load pulls the next lesson from TrainingManage, builds the grid
 * from its question, selects the one cell to solve and makes its marker icon pulse. ShowTips runs
 * every tip step of the lesson and locks input. WhenWin stops the marker. ForNewStart closes the
 * current steps and loads the next lesson. Load must run before the other methods, because td and
 * NeedSolveIcon are only set there.
 */
using RalneDex.Common;
using UnityEngine;

public class GridInitialForTraining : GridInitial
{
    private TrainingData td;

    [HideInInspector]
    public GameObject NeedSolveIcon;
    [HideInInspector]
    public GameObject NeedSolveGridItemGameObject;
    public override void Start()
    {
        // Sets the category to 1 before the first Load, so GetTrainingData begins counting in
        // category 1.
        Singleton<TrainingManage>.Instance.CategoryIndex = 1;
        this.Load();
    }
    //show tips
    public void ShowTips()
    {

        for (int i = 0; i < this.td.TipsStep.Length; i++)
        {
            // Each step is started as its own coroutine, so all steps run side by side and each
            // one waits only for its own DelaySeconds.
            this.StartCoroutine(this.td.TipsStep[i].ShowTips(this.td));
        }

        Singleton<UserInputManage>.Instance.IsLockUserInput = true;

        NeedSolveIcon.SetActive(false);
        NeedSolveIcon.GetComponent<UIScale>().Stop();
    }
    //load next question
    public void Load()
    {
        this.td = Singleton<TrainingManage>.Instance.GetTrainingData();

        var model = new SodokuModel();
        model.Initial(td.SudokuQuestion, -1, -1);
        SodokuModel.Model = model;

        this.initial(model);

        //备注 找到并使用飘动的图标。
        Transform target = this.transform.GetChild((int)this.td.NeedSolveItem.x).GetChild((int)this.td.NeedSolveItem.y);

        NeedSolveGridItemGameObject = target.gameObject;

        Singleton<UserInputManage>.Instance.SelectGridItem(NeedSolveGridItemGameObject.GetComponent<GridItem>());

        // Stops the previous lesson's marker, so only the new cell pulses.
        if (NeedSolveIcon != null)
        {
            NeedSolveIcon.GetComponent<UIScale>().Stop();
            NeedSolveIcon.SetActive(false);
        }
        NeedSolveIcon = target.Find("needSolveIcon").gameObject;
        NeedSolveIcon.SetActive(true);
        NeedSolveIcon.GetComponent<UIScale>().Begin();
    }
    public void WhenWin()
    {
        NeedSolveIcon.GetComponent<UIScale>().Stop();
        NeedSolveIcon.SetActive(false);
    }
    public void ForNewStart()
    {
        for (int i = 0; i < this.td.TipsStep.Length; i++)
        {
            this.td.TipsStep[i].CloseTips();
        }
        this.Load();
    }
}
