using System;
using UnityEngine;

/// <summary>
/// Holds a Chinese and an English object, and shows the one of the language.
/// </summary>
public class LocalLanguageHandler : MonoBehaviour, ILocalLanguage
{
    public GameObject CN;
    public GameObject EN;

    public void Proc(Action<GameObject> cn, Action<GameObject> en)
    {
        cn(CN);
        en(EN);
    }

    public void ToCN()
    {
        CN.SetActive(true);
        EN.SetActive(false);
    }

    public void ToEN()
    {
        CN.SetActive(false);
        EN.SetActive(true);
    }
}
