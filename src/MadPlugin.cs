/// <summary>
/// One ad network; Mad forwards banner calls to every plugin.
/// </summary>
public interface MadPlugin
{
    void Init();
    bool HasInterstitial();
    void ShowInterstitial(admob.Admob.AdmobEventHandler handler);
    void ShowBanner(admob.AdSize size, int position);
    void HideBanner();
    bool HasVideo();
    void ShowVideo(admob.Admob.AdmobEventHandler handler);
}
