/*
 * Serves training lessons in order from a "training" asset bundle in StreamingAssets. Lessons are
 * named "category_child.json" and counted from 1. Each call parses the next lesson into the
 * TrainingData on the first child and advances the counter. When a category runs out, it moves to
 * the next one. After the last category it wraps to the first. The bundle is loaded once and
 * unloaded on destroy.
 */
using RalneDex.Common;
using System;
using UnityEngine;
using System.IO;

public class TrainingManage : Singleton<TrainingManage>
{

    [HideInInspector]//要注意 ，只有在playmode下才能引用，才能在editormode下uncomment
    public TrainingData CurrentTrainingData;

    AssetBundle ab;

    private int categoryIndex = 1;

    //下一个的序号管理
    private int crtCategoryIndexBase1 = 1;
    private int crtChildIndexBase1 = 1;


    void Start()
    {
    }
    private void OnDestroy()
    {
        if (ab != null)
        {
            // Passing true also unloads assets already loaded from the bundle.
            ab.Unload(true);
        }
    }

    public int CategoryIndex
    {
        get
        {
            return categoryIndex;
        }

        set
        {
            categoryIndex = value;
        }
    }

    public TrainingData GetTrainingData()
    {
        // When another caller changes CategoryIndex, counting restarts at that category's first
        // lesson.
        if (this.crtCategoryIndexBase1 != this.CategoryIndex)
        {
            this.crtCategoryIndexBase1 = this.CategoryIndex;
            this.crtChildIndexBase1 = 1;
        }

        return GetTrainingData_rec();
    }

    /// <summary>
    /// 递归获取下一个step
    /// </summary>
    /// <returns></returns>
    public TrainingData GetTrainingData_rec()
    {
        // For example, category 2, child 3 looks up "2_3.json".
        var lessonAsset = this.loadModelJson(this.crtCategoryIndexBase1 + "_" + this.crtChildIndexBase1);

        if (lessonAsset == null)
        {
            // A miss after at least one lesson means the category is finished. A miss on child 1
            // means the category does not exist, so null tells the caller above to wrap. For
            // example, after 1_1 and 1_2, a missing 1_3 moves to 2_1. If 2_1 is missing, the
            // counter goes back to 1_1.
            if (this.crtChildIndexBase1 != 1)
            {
                this.crtCategoryIndexBase1++;//下一节。
                CategoryIndex = this.crtCategoryIndexBase1;
                this.crtChildIndexBase1 = 1;//重新计数。

                var d = GetTrainingData_rec();
                if (d == null)
                {
                    //last tips, settle to first tips
                    this.crtCategoryIndexBase1 = 1;//回到第一节。
                    CategoryIndex = this.crtCategoryIndexBase1;
                    this.crtChildIndexBase1 = 1;//重新计数。

                    return GetTrainingData_rec();//返回首个tips的信息。
                }
                else
                {
                    return d;
                }
            }
            return null;
        }

        //increase index
        this.crtChildIndexBase1++;//下一个。

        // The same TrainingData component is reused for every lesson, and Initial adds a new set
        // of step workers to it each time.
        var TrainingDataComponent = this.transform.GetChild(0).GetComponent<TrainingData>();
        TrainingDataComponent.Model = JsonUtility.FromJson<TrainningQuestionDataModel>(lessonAsset.text);
        TrainingDataComponent.Initial();
        this.CurrentTrainingData = TrainingDataComponent;
        return TrainingDataComponent;
    }

    private TextAsset loadModelJson(string name)
    {
        if (ab == null)
        {//如何使用资源包分发。
            ab = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "training"));
        }

        return this.ab.LoadAsset<TextAsset>(name + ".json");//重名的资源无法加载。
    }


}


[System.Serializable]
public class TrainningQuestionDataModel
{
    public string SudokuQuestion;
    public Vector2 NeedSolveItem;
    public int Answer;
    public TrainningStep[] Steps;

}

[System.Serializable]//要是公有类型的序列化访问。
public class TrainningStep
{
    //中间的tips
    //step中提供数据，框架定义统一的参数隐式传入
    //过程可以知道src（JSON）即可，而不需要引入具体的示例类。
    public bool NeedNewRenderPanel;
    public Vector2[] DrawCircle;
    public DrawLine DrawLine;
    public DrawNote[] DrawNotes;


    //tips options
    /// <summary>
    /// 关闭之前等待秒数
    /// </summary>
    public float AutoCloseTime;

    public bool ShowAnswer;


}

[System.Serializable]
public class DrawLine
{
    public bool IsVer_DefaultIsHor;

    public Vector2 Start;
    public Vector2 End;
}

[System.Serializable]
public class DrawNote
{
    public Vector2 Target;
    public string Note;
}
