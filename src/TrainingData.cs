/*
 * Holds one parsed lesson. Its properties read straight through to Model, so Model must be set
 * before they are used. Initial turns each step into a ShowTipsWorker component on this
 * GameObject.
 */
using RalneDex.Common;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]//这些属性设置后，物体可以不经过run就可以运行，实时调试。
public class TrainingData : MonoBehaviour
{
    public TrainningQuestionDataModel Model;

    public string SudokuQuestion { get { return this.Model.SudokuQuestion; } }

    public Vector2 NeedSolveItem { get { return this.Model.NeedSolveItem; } }

    public int Answer { get { return this.Model.Answer; } }


    public void Initial()
    {
        // ToArray runs the lazy iterator at once, so every worker is added and initialised here.
        // Without it, no component would be created until TipsStep was enumerated.
        this.TipsStep = this.adapter(this.Model.Steps).ToArray();
    }

    /// <summary>
    /// 转换器
    /// </summary>
    /// <param name="stepsModel"></param>
    private IEnumerable<ShowTipsWorker> adapter(TrainningStep[] stepsModel)
    {
        for (int i = 0; i < stepsModel.Length; i++)
        {
            var tsModel = stepsModel[i];
            var worker = this.gameObject.AddComponent<ShowTipsWorker>();//to this gameobject

            // The step index lets a step that needs its own render panel pick the matching child
            // under "Tips".
            worker.Initial(i, tsModel);

            yield return worker;
        }
    }

    /// <summary>
    /// 显示的tips step list
    /// </summary>
    public ShowTipsWorker[] TipsStep;

}
