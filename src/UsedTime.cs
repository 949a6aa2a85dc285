/*
 * Each time the result panel is enabled, shows the elapsed time from TimeCounter in Chinese or
 * English. It adds a record label when a stored history row for the current difficulty has a
 * longer minimum time.
 */
using RalneDex.Common;
using SQLite4Unity3d;
using UnityEngine;

/// <summary>
/// 游戏中使用的时间
/// </summary>
public class UsedTime : MonoBehaviour
{
    public TMPro.TextMeshProUGUI TimeText;
    public void OnEnable()
    {
        var t = Singleton<TimeCounter>.Instance.GetCounter();
        int min = (int)t / 60;
        // Padded to two digits, so 125 s shows as "02:05".
        int s = (int)t % 60;
        string label = string.Empty;
        if (Singleton<LocalLanguageSetter>.Instance.IsCn)
        {
            label += "耗时 ";
        }
        else
        {
            label += "used time ";
        }
        TimeText.text = label + string.Format("{0:D2}:{1:D2}", min, s);

        var sd = PlayerPrefHelper<SaveData>.GetData();
        var CurrentDifficulty = sd.Difficulty;

        var his = AdventureManage.Db.GetPlayHisMinUsedTime();
        foreach (var h in his)
        {
            if (h.PuzzleDiffcult == (int)CurrentDifficulty)
            {
                // This is a record only when the stored time is strictly greater. A tie adds
                // nothing, and the label is added once for each matching row.
                if (h.UsedTime > t)
                {
                    if (Singleton<LocalLanguageSetter>.Instance.IsCn)
                    {
                        this.TimeText.text += " 新纪录!";
                    }
                    else
                    {
                        this.TimeText.text += "   New Record!";
                    }
                }
            }
        }
    }
}
