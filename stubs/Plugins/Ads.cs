// Stand-in for the ads SDK plugin (SDKManager, MoreGameButton), a small replacement: no real ad service, calls are only counted.
using System;
using EngineStandIn;

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static SDKManager instance;

    public bool isAdmobInterstitialOpen = true;
    public int interstitialShown;

    public static SDKManager Instance ()
    {
        if (instance == null)
        {
            instance = new SDKManager();
            Host.Resetting += Clear;
        }
        return instance;
    }

    public void ShowInterstitialAds (InterstitialAdsType type)
    {
        interstitialShown++;
    }

    public void ShowRewardedVideo (Action onWatched)
    {
        onWatched();
    }

    static void Clear ()
    {
        instance = null;
        Host.Resetting -= Clear;
    }
}

public static class MoreGameButton
{
    public static int opens;

    public static void OpenMoreGames (bool isExit, string from)
    {
        if (opens++ == 0)
        {
            Host.Resetting += Clear;
        }
    }

    static void Clear ()
    {
        opens = 0;
        Host.Resetting -= Clear;
    }
}
