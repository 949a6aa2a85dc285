/*
 * Runs the killer sudoku scene: on start it resumes an unfinished game from KillerSudokuSaveData
 * or draws a random puzzle of the saved difficulty. It then builds the cage outlines and the
 * static SodokuModel.Model from the puzzle's sum-group string, and fills the 9x9 grid view from
 * that model. Changing puzzle or going back to the menu writes the model, puzzle id and difficulty
 * into the save data before switching scenes. setupModel must run before initial, because initial
 * reads the static model that setupModel replaces.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using EnumMap;
using RalneDex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class KillerSudoku : MonoBehaviour
{

    public LocalLanguageHandler AverageUsedTimeRoot;
    public LocalLanguageHandler SolverCountRoot;

    public Transform Grid_99;
    //左上角的和
    public GameObject SubGroupPrefab;
    public LevelTitleManage DiffcultTitle;
    /// <summary>
    /// Parses puzzle.SumGroup as cages written sum{cell,cell,...}, each cell a two-digit code whose
    /// tens digit is the 1-based row and units digit the 1-based column. For "12{11,12,21}" the sum
    /// is 12 and the cells are (0,0), (0,1) and (1,0). A cage prefab is spawned per match, and the
    /// (sum, cells) list goes to the new model along with the optional saved model.
    /// </summary>
    void setupModel(SQLite4Unity3d.KillerPuzzle puzzle,SodokuModel hisModel = null)
    {
        print("killer id:" + puzzle.ID);
        // Group 2 repeats, so every cell code is read from its Captures; its plain Value would
        // hold only the last one.
        var pattern = @"(\d+)\{(?:(\d+),?)+\}";
        var regex = new System.Text.RegularExpressions.Regex(pattern,System.Text.RegularExpressions.RegexOptions.Singleline);

        var matches = regex.Matches(puzzle.SumGroup);
        var list = new List<Tuple<int,List<Tuple<int,int>>>>();
        foreach(System.Text.RegularExpressions.Match match in matches)
        {
            var cage = GameObject.Instantiate(SubGroupPrefab);
            cage.transform.SetParent(transform,false);
            cage.transform.localPosition = new Vector3(-0.5f,-0.5f);
            var line = cage.GetComponent<sumGroupLine>();
            line.sumTxt.text =match.Groups[1].Value;
            var tuple = new Tuple<int,List<Tuple<int,int>>>(int.Parse(match.Groups[1].Value),new List<Tuple<int,int>>());
            foreach(System.Text.RegularExpressions.Capture capture in match.Groups[2].Captures)
            {
                var val = int.Parse(capture.Value);
                var x = (val % 10)-1;
                var y = (val / 10)-1;
                // The outline point is (8 - row, column), so the row is flipped for the cage line;
                // code 23 gives model cell (1,2) and outline point (7,2).
                line.group.Add(new Vector2(8-y,x));
                tuple.Item2.Add(new Tuple<int,int>(y,x));
            }
            list.Add(tuple);
        }

        // initial and the input handlers read the grid through this static field, which is
        // replaced on every call.
        SodokuModel.Model = new SodokuModel();
        SodokuModel.Model.InitialKillerSudoku(puzzle,list,hisModel);
    }

    void Start()
    {
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        if(data.UnStopModel==null)
        {
            var puzzle = AdventureManage.Db.GetRandomOneKillerPuzzle((int)data.Difficulty);
            setupModel(puzzle);
        }
        else
        {
            // If the saved id finds no puzzle, a random one of the saved difficulty is used, still
            // with the saved model.
            var puzzle = AdventureManage.Db.GetKillerPuzzle(data.KillerSudokuPuzzleId)??AdventureManage.Db.GetRandomOneKillerPuzzle((int)data.Difficulty);
            setupModel(puzzle,data.UnStopModel);
        }
        this.DiffcultTitle.Name.text = GetDiffcultyName(data.Difficulty);
        initial(SodokuModel.Model);
    }

    string GetDiffcultyName(DifficultyEnum difficulty)
    {
        if(Singleton<LocalLanguageSetter>.Instance.IsCn)
        {
            return difficulty.GetDesc();
        }
        else
        {
            return difficulty.ToString();
        }

    }
    public void BackMenu()
    {
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        var model = SodokuModel.Model;
        data.UnStopModel = model;
        data.KillerSudokuPuzzleId = model.KillerPuzzleID;
        data.Save();//操作类自己存储需要保存的数据
        ChangeScene.Instance.ChangeSceneByName("Menu");
    }

    /// <summary>
    /// Shows an ad, then draws a puzzle one level harder when MoreHarder is set, otherwise another
    /// at the same level.
    /// </summary>
    public void ChangePuzzle(bool MoreHarder)
    {
        Singleton<Ad>.Instance.ShowAd(string.Empty);
        SQLite4Unity3d.KillerPuzzle puzzle;
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        if(MoreHarder)
        {
            // Difficulty is capped at Extreme going up, and ChangePuzzleMoreEasy floors it at Easy.
            puzzle = AdventureManage.Db.GetRandomOneKillerPuzzle(Mathf.Min((int)DifficultyEnum.Extreme,(int)data.Difficulty+1));
        }
        else
        {
            puzzle = AdventureManage.Db.GetRandomOneKillerPuzzle((int)data.Difficulty);
        }
        changePuzzle(puzzle);
    }
    public void ChangePuzzleMoreEasy()
    {
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        var puzzle = AdventureManage.Db.GetRandomOneKillerPuzzle(Mathf.Max((int)DifficultyEnum.Easy,(int)data.Difficulty-1));
        changePuzzle(puzzle);
    }
    /// <summary>
    /// Saves the new model as the unfinished game with the puzzle's difficulty and id, then reloads
    /// this scene, whose Start finds UnStopModel set and restores from it.
    /// </summary>
    void changePuzzle(SQLite4Unity3d.KillerPuzzle puzzle)
    {
        setupModel(puzzle);
        var data = PlayerPrefHelper<KillerSudokuSaveData>.GetData();
        var model = SodokuModel.Model;
        data.UnStopModel = model;
        data.Difficulty = (DifficultyEnum)puzzle.Diffcult;
        data.KillerSudokuPuzzleId = puzzle.ID;
        data.Save();
        ChangeScene.Instance.ChangeSceneByName("KillerSudoku");
    }
    public void initial(SodokuModel model)
    {
        var averageUsedTime = model.AverageUsedTime;
        // Stats are shown only for a nonzero average. The value is split into hours, minutes and
        // seconds: 3725 gives 1, 2 and 5, shown as 01:02:05.
        if (averageUsedTime != 0)
        {
            var hour = averageUsedTime/3600;
            var min = (averageUsedTime-hour*3600)/60;
            var s = averageUsedTime % 60;
            // The first callback writes the Chinese label and the second the English one.
            AverageUsedTimeRoot.Proc(
                e =>
                {
                    var text = e.GetComponentInChildren<TextMeshProUGUI>();
                    text.text =string.Format("平均用时\n{0:D2}:{1:D2}:{2:D2}",hour,min,s);
                },
                e=>
                {
                    var text = e.GetComponentInChildren<TextMeshProUGUI>();
                    text.text = string.Format("AVG Time\n{0:D2}:{1:D2}:{2:D2}",hour,min,s);
                }
                );
            SolverCountRoot.Proc(
                e =>
                {
                    var text = e.GetComponentInChildren<TextMeshProUGUI>();
                    text.text = "解题者"+model.SolverCount;
                }, e=>
                {
                    var text = e.GetComponentInChildren<TextMeshProUGUI>();
                    text.text = "Solver"+model.SolverCount;
                });
        }
     Singleton<UserInputManage>.Instance.ResetInputButtons();
        // Block i of Grid_99 starts at row (i/3)*3 and column (i%3)*3, and its child j adds j/3
        // rows and j%3 columns; block 5, child 7 is row 3+2=5, column 6+1=7.
        for (int i = 0; i < 9; i++)
        {
            var x = (i / 3) * 3;
            var y = (i % 3) * 3;
            var parent = Grid_99.GetChild(i);
            for (int j = 0; j < parent.childCount; j++)
            {
                var row = x + j / 3;
                var column = y + j % 3;
                var child = parent.GetChild(j);
                var gridItemComponent = child.GetComponent<GridItem>();
                var txtCom = gridItemComponent.MainText;
                gridItemComponent.Row = row;
                gridItemComponent.Column = column;
                gridItemComponent.ClearMarkValues();
                var text = model.GetUserInputStringValue(row, column);
                var userInputIsNote = model.UserInputIsNoteMat[row, column];
                // Notes go through SetValue so the cell shows them as marks; a plain entry is
                // written to the main text in the input color.
                if (userInputIsNote)
                {
                    gridItemComponent.SetValue(model.GetUserInputStringValue(row, column));
                }else
                {
                    txtCom.text = text;
                    txtCom.color = Singleton<Styles>.Instance.UseInputNumColor;
                    txtCom.gameObject.SetActive(true);
                }

                var childImg = child.GetComponent<Image>();
                // A given number runs last, so it overwrites any user text in the cell and gets
                // the given-number colors.
                if (model.QuestionNumMat[row, column] != 0)
                {
                    txtCom.text = model.QuestionNumMat[row, column].ToString();
                    txtCom.color = Singleton<Styles>.Instance.QuestionNumColor;
                    txtCom.gameObject.SetActive(true);
                    childImg.color = Singleton<Styles>.Instance.QuestionNumCellBgColor;
                }
            }
        }
        Singleton<TimeCounter>.Instance.StartCounter();
    }
   }
