/*
 * Adapts the Vungle SDK to the MadPlugin interface for rewarded video only, while the interstitial
 * and banner members do nothing. Init registers the SDK callbacks. ShowVideo keeps the caller's
 * handler, which onAdFinishedEvent later calls.
 */
using UnityEngine;

public class PluginVungle : MadPlugin {
	private admob.Admob.AdmobEventHandler videoHandler;

	private static string APPID = "YOUR_VUNGLE_APP_ID";
    public void Init() {
        Vungle.init(APPID, null, null);
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;
	}

    public bool HasInterstitial() {
        return false;
    }

	public void ShowInterstitial(admob.Admob.AdmobEventHandler handler) {
    }

	public void ShowBanner(admob.AdSize size, int position) {
	}

	public void HideBanner() {
	}

    public bool HasVideo() {
        return Vungle.isAdvertAvailable();
	}

	public void ShowVideo(admob.Admob.AdmobEventHandler handler) {
		// Each call replaces the stored handler, so the finish callback reports to the latest
		// caller.
		videoHandler = handler;
		Vungle.playAd(false, string.Empty, 6);
	}

	void onAdStartedEvent() {
		Debug.Log("onAdStartedEvent");
	}
	
	void onAdFinishedEvent(AdFinishedEventArgs arg) {
		Debug.Log(string.Format("onAdFinishedEvent. watched: {0}, length: {1}, isCompletedView: {2}", 
									arg.TimeWatched, arg.TotalDuration, arg.IsCompletedView));
		// The reward is sent only for a completed view, and before the close event.
		if(arg.IsCompletedView) {
			videoHandler(admob.AdmobEvent.onRewarded, null);
		}
		// Close is sent on every finish, whether the video was watched to the end or not.
		videoHandler(admob.AdmobEvent.onAdClosed, null);
	}
	
	void adPlayableEvent(bool playable) {
		UnityEngine.Debug.Log("adPlayableEvent: " + playable);
	}  
}
