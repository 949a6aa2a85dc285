/*
 * Saves TargetLanguage's integer value under the "language" PlayerPrefs key, which languageSelect
 * reads.
 */
using UnityEngine;

public class languageChange : MonoBehaviour {
    public SystemLanguage TargetLanguage;
    public void Change()
    {
        PlayerPrefs.SetInt("language",(int) TargetLanguage);
    }
}
