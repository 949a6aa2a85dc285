// Stand-in for UnityEngine.Advertisements, an ad service (not its code): it shows no advert.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>How many adverts were asked for; none is shown.</summary>
        public static int ShowCount { get; private set; }
        public static void Show(string placementId)
        {
            ShowCount++;
            Debug.Log("advert stand-in: no advert shown for placement '" + placementId + "'");
        }
    }
}
