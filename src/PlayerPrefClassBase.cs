using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A class whose object is saved whole in PlayerPrefs, under the class's name.
/// </summary>
public abstract class PlayerPrefClassBase
{
    /// <summary>
    /// 第一次运行时的数据
    /// </summary>
    public abstract PlayerPrefClassBase FirstInitial();

    public void Save()
    {
        PlayerPrefs.SetString(GetType().Name, JsonConvert.SerializeObject(this));
    }
}
