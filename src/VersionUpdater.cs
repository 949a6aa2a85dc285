using SQLite4Unity3d;
using UnityEngine;

/// <summary>
/// Runs once per install: the first launch clears the saved game and sets the flag so later
/// launches skip it.
/// </summary>
public class VersionUpdater : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Updated", 0)==0)
        {
            PlayerPrefHelper<SaveData>.Clear();

            PlayerPrefs.SetInt("Updated",1);
        }
    }
}
