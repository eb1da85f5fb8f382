/// <summary>
/// Only banners reach AdMob; no interstitial or video is ever offered.
/// </summary>
public class PluginAdmob : MadPlugin {
    public void Init() {
    }

    public bool HasInterstitial() {
        return false;
    }

    public void ShowInterstitial(admob.Admob.AdmobEventHandler handler) {
    }

    public void ShowBanner(admob.AdSize size, int position) {
        admob.Admob.Instance.ShowBanner(size, position);
    }

    public void HideBanner() {
        admob.Admob.Instance.RemoveBanner();
    }

    public bool HasVideo() {
        return false;
    }

    public void ShowVideo(admob.Admob.AdmobEventHandler handler) {
    }
}
