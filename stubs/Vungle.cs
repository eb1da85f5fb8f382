// Stand-in for the Vungle SDK: no network; playAd starts and finishes the ad at once.
// A view is completed only where a test's own call sets completeView; by default the ad is skipped.
using System;

public class AdFinishedEventArgs
{
    public double TimeWatched, TotalDuration;
    public bool IsCompletedView;
}

public static class Vungle
{
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;
    public static bool completeView;
    static bool ready;

    public static void init(string androidAppId, string iosAppId, string windowsAppId) => ready = true;

    public static bool isAdvertAvailable() => ready;

    public static void playAd(bool incentivized, string user, int orientation)
    {
        onAdStartedEvent?.Invoke();
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { TimeWatched = completeView ? 30 : 5, TotalDuration = 30, IsCompletedView = completeView });
        adPlayableEvent?.Invoke(ready);
    }
}
