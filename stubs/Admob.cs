// Stand-in for the AdMob plug-in: no network; it keeps and logs whether a banner is up.
using UnityEngine;

namespace admob
{
    public class Admob
    {
        public delegate void AdmobEventHandler(string eventName, string msg);

        public static readonly Admob Instance = new Admob();
        public bool bannerUp;

        public void ShowBanner(AdSize size, int position)
        {
            bannerUp = true;
            Debug.Log("Admob: " + size.name + " up at " + (position == AdPosition.TOP_CENTER ? "top centre" : "" + position));
        }

        public void RemoveBanner()
        {
            bannerUp = false;
            Debug.Log("Admob: banner removed");
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize { name = "Banner" };
        public string name;
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public static class AdmobEvent
    {
        public const string onRewarded = "onRewarded";
        public const string onAdClosed = "onAdClosed";
    }
}
