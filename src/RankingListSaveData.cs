/*
 * An obsolete player-prefs record that maps each difficulty to a float minimum time.
 */
using EnumMap;
using System;
using System.Collections.Generic;
using UnityEngine;

[Obsolete]
public class RankingListSaveData : PlayerPrefClassBase
{
    public Dictionary<DifficultyEnum, float> MinTimes;

    public override PlayerPrefClassBase FirstInitial()
    {
        // The first-load default sets all six listed difficulties to float.MaxValue, so any real
        // time compares smaller.
        return new RankingListSaveData()
        {
            MinTimes = new Dictionary<DifficultyEnum, float>
            {
                {DifficultyEnum.VeryEasy,float.MaxValue},
                  {DifficultyEnum.Easy,float.MaxValue},
                  {DifficultyEnum.Normal,float.MaxValue},
                  {DifficultyEnum.Hard,float.MaxValue},
                  {DifficultyEnum.Expert,float.MaxValue},
                  {DifficultyEnum.Extreme,float.MaxValue}
            }
        };
    }
}
