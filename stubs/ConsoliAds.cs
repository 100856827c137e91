// Stand-in for the ad service: shows no ads; the more-apps address is a plain setting.
public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public string MoreAppsURL = "https://example.com/more-apps";

    public void HideBanner() { }
    public string MoreFunURL() { return MoreAppsURL; }
}
