// Stand-in for the ConsoliAds SDK (the ad service): prints what would be shown or hidden.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("ads: interstitial " + sceneIndex);
    }

    public void HideBanner()
    {
        Console.WriteLine("ads: banner hidden");
    }
}
