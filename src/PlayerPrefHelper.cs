using Newtonsoft.Json;
using UnityEngine;

public static class PlayerPrefHelper<T> where T : PlayerPrefClassBase, new()
{
    /// <summary>
    /// The saved T, or T's first-run values when none is saved.
    /// </summary>
    public static T GetData()
    {
        var json = PlayerPrefs.GetString(typeof(T).Name, null);
        if (json == null)
        {
            return (T)new T().FirstInitial();
        }
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static void Clear()
    {
        PlayerPrefs.DeleteKey(typeof(T).Name);
    }
}
