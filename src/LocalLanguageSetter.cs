/*
 * At Start, switches every ILocalLanguage in the scene to Chinese or English.
 */
using RalneDex.Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class LocalLanguageSetter : Singleton<LocalLanguageSetter>
{
    /// <summary>
    /// The saved language, else the system language, is Chinese.
    /// </summary>
    public bool IsCn
    {
        get
        {
            // A saved "language" int overrides the system language.
            var language = PlayerPrefs.HasKey("language") ? (SystemLanguage)PlayerPrefs.GetInt("language") : Application.systemLanguage;
            // Simplified, Traditional and plain Chinese all count.
            return language == SystemLanguage.ChineseSimplified || language == SystemLanguage.Chinese || language == SystemLanguage.ChineseTraditional;
        }
    }

    void Start()
    {
        foreach (var handler in FindObjectsOfType<ILocalLanguage>())
        {
            ExecuteEvents.Execute<ILocalLanguage>(((Component)handler).gameObject, null, (h, e) =>
            {
                // IsCn is read again for each handler, from PlayerPrefs each time.
                if (IsCn) h.ToCN(); else h.ToEN();
            });
        }
    }
}
