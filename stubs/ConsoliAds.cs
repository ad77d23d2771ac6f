// Stand-in for the ConsoliAds ad SDK: no ad network here, so a request only prints which interstitial was asked for.
public class ConsoliAds {
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => System.Console.WriteLine("Interstitial " + sceneIndex + " asked for; no ad shown");
}
