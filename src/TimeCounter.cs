/*
 * Measures play time for the active scene with the real-time clock. The time used so far is stored
 * in PlayerPrefs under a key per scene. It is saved on destroy or on request and added back when
 * counting starts, except in daily challenge mode. There the counter starts fresh and FixedUpdate
 * shows it on the UI text until Stop clears that reference.
 */
using System;
using RalneDex.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// 记录时间。
/// </summary>
public class TimeCounter : Singleton<TimeCounter>
{
    private float startTime;

    public UnityEngine.UI.Text UI;
    private string UsedTimeSaveKey
    {
        get
        {
            return "TimeCounter_Used_" + SceneManager.GetActiveScene().name;
        }
    }

    public bool IsDailyChallenge;

    /// <summary>
    /// 开始计时
    /// </summary>
    public void StartCounter()
    {
        this.startTime = Time.realtimeSinceStartup;
        // A stored 0 counts as no record.
        var usedtime = PlayerPrefs.GetFloat(this.UsedTimeSaveKey, 0);
        if (usedtime != 0 && !this.IsDailyChallenge)//有保存记录且非每日挑战。
        {
            // Moving the start time back makes GetCounter include earlier play. With 90 s saved
            // and a start at 10 s, startTime becomes −80, and at 10 s GetCounter returns 90.
            this.startTime -= usedtime;
        }
    }

    /// <summary>
    /// 得到计时器时间
    /// </summary>
    /// <returns></returns>
    public float GetCounter()
    {
        return Time.realtimeSinceStartup - startTime;
    }

    /// <summary>
    /// 停止UI计时
    /// </summary>
    /// <returns></returns>
    public void Stop()
    {
        this.UI = null;
    }

    private void FixedUpdate()
    {
        if (this.IsDailyChallenge && this.UI != null)
        {
            var usedSecond = Time.realtimeSinceStartup - startTime;
            //转为 分：秒
            int min = (int)usedSecond / 60;
            int se = (int)usedSecond % 60;
            // Neither part is padded, so 65 s shows as "1:5".
            this.UI.text = string.Format("{0}:{1}", min, se);
        }
    }

    public void SaveUsedTime()
    {
        var usedSecond = Time.realtimeSinceStartup - startTime;
        PlayerPrefs.SetFloat(this.UsedTimeSaveKey, usedSecond);
    }

    /// <summary>
    /// 重新计时
    /// </summary>
    public void RestartCounter()
    {
        //清除保存的数据
        PlayerPrefs.SetFloat(this.UsedTimeSaveKey, 0);
        // Since 0 has just been saved, StartCounter skips the saved-time branch and counts from
        // now.
        this.StartCounter();
    }

    private void OnDestroy()
    {
        this.SaveUsedTime();
    }
}

/// <summary>
/// 保存计时数据
/// </summary>
[System.Obsolete]
public class TimeSaveData : PlayerPrefClassBase
{
    public float StartTime;

    /// <summary>
    /// Gives a default instance with no fields set, so StartTime stays 0.
    /// </summary>
    public override PlayerPrefClassBase FirstInitial()
    {
        return new TimeSaveData
        {
        };
    }

}
