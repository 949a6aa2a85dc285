/*
 * When enabled, fills each Records label with its difficulty name and the shortest recorded play
 * time from the database, or with a no-data note.
 */
using EnumMap;
using RalneDex.Common;
using System;
using TMPro;
using UnityEngine;

public class RankingList : MonoBehaviour
{
    public TextMeshProUGUI[] Records;

    void OnEnable()
    {
        var ds = SQLite4Unity3d.DataService.GetService();
        foreach (var item in Records)
        {
            // Each label's GameObject name must match a DifficultyEnum member name, or Enum.Parse
            // throws.
            var d = (DifficultyEnum)Enum.Parse(typeof(DifficultyEnum), item.name);
            var name = LocalLanguageSetter.Instance.IsCn? d.GetDesc() : item.name;
            var record = ds.GetPlayHisMinUsedTime(d);
            if(record!=null)
            {
                item.text = name + getStrTime(record.UsedTime);
            }
            else
            {
                // With no record the no-data text shows instead of a time.
                item.text = name + getStrTime(int.MaxValue);
            }
        }
    }

    string getStrTime(int time)
    {
        if(time== int.MaxValue)
        {
            if (RalneDex.Common.Singleton<LocalLanguageSetter>.Instance.IsCn)
            {
                return "   ( 无数据 )";
            }
            return "   ( No Data )";
        }
        // Seconds are split into minutes and seconds, so 125 becomes " 02:05".
        int minutes = time / 60;
        int seconds = time % 60;
        return $" {minutes:D2}:{seconds:D2}";
    }
}
