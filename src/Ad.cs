/*
 * Shows a Unity Ads placement through the scene's Ad singleton.
 */
using RalneDex.Common;
using UnityEngine.Advertisements;

public class Ad : Singleton<Ad>
{
    public void ShowAd(string placement)
    {
        Advertisement.Show(placement);
    }
}
