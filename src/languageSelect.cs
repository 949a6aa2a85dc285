/*
 * Picks the startup menu scene. A saved "language" preference overrides the device language. Any
 * of the three Chinese variants loads menu_cn, and every other language loads menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class languageSelect : MonoBehaviour
{
    private void Start()
    {
        var language = Application.systemLanguage;
        if (PlayerPrefs.HasKey("language"))
        {
            // Casts back the integer that languageChange stored.
            language = (SystemLanguage)PlayerPrefs.GetInt("language");
        }

        if (language == SystemLanguage.ChineseSimplified || language == SystemLanguage.Chinese || language == SystemLanguage.ChineseTraditional)
        {
            SceneManager.LoadScene("menu_cn");
        }
        else
        {
            SceneManager.LoadScene("menu");
        }
    }
}
