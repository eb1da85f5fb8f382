public class Mad
{
    public static readonly Mad Instance = new Mad();
    public MadPlugin[] plugins = { new PluginAdmob(), new PluginVungle() };

    /// <summary>
    /// Every plugin is initialised once, when Instance is first used.
    /// </summary>
    Mad()
    {
        foreach (var plugin in plugins) plugin.Init();
    }

    public void ShowBanner(admob.AdSize size, int position)
    {
        foreach (var plugin in plugins) plugin.ShowBanner(size, position);
    }

    public void HideBanner()
    {
        foreach (var plugin in plugins) plugin.HideBanner();
    }
}
