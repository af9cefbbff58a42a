// Stand-in for the InMobi ad SDK: prints what it does and raises the manager's events as the SDK
// would; a public static switch turns the network's fill off.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InMobiAdPosition { NONE, TOP, BOTTOM }
public enum InMobiAdSize { BANNER_320X50, BANNER_468X60, BANNER_728X90 }
public enum IMErrorCode { NO_FILL, NETWORK_ERROR }

public static class InMobiAndroid
{
    /// <summary>Turns the network's fill on or off.</summary>
    public static bool hasFill = true;
    private static bool interstitialLoaded;

    static InMobiAndroid()
    {
        Engine.Resetting += delegate { hasFill = true; interstitialLoaded = false; };
    }

    public static void init(string appId, Dictionary<string, string> parameters) { Console.WriteLine("InMobi: initialized"); }

    /// <summary>
    /// Banner and interstitial results are raised synchronously inside the request call here, while
    /// the real SDK fetches ads over the network and answers later, so handlers run before the call
    /// returns.
    /// </summary>
    public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refreshRate)
    {
        if (!hasFill) { InMobiAndroidManager.Raise(InMobiAndroidManager.onBannerRequestFailedEvent, IMErrorCode.NO_FILL); return; }
        Console.WriteLine("InMobi: banner " + size + " shown");
        InMobiAndroidManager.Raise(InMobiAndroidManager.onBannerRequestSucceededEvent);
    }

    public static void destroyBanner() { Console.WriteLine("InMobi: banner removed"); }

    public static void loadInterstitial(string appId)
    {
        interstitialLoaded = hasFill;
        if (!hasFill) { InMobiAndroidManager.Raise(InMobiAndroidManager.onInterstitialFailedEvent, IMErrorCode.NO_FILL); return; }
        InMobiAndroidManager.Raise(InMobiAndroidManager.onInterstitialLoadedEvent);
    }

    public static void showInterstitial()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        InMobiAndroidManager.Raise(InMobiAndroidManager.onShowInterstitialScreenEvent);
        Console.WriteLine("InMobi: interstitial watched and closed");
        InMobiAndroidManager.Raise(InMobiAndroidManager.onDismissInterstitialScreenEvent);
    }
}

public static class InMobiAndroidManager
{
    public static Action onDismissInterstitialScreenEvent;
    public static Action<IMErrorCode> onInterstitialFailedEvent;
    public static Action<Dictionary<string, object>> onInterstitialInteractionEvent;
    public static Action onInterstitialLoadedEvent;
    public static Action onLeaveApplicationEvent;
    public static Action onShowInterstitialScreenEvent;
    public static Action<Dictionary<string, object>> onBannerInteractionEvent;
    public static Action<IMErrorCode> onBannerRequestFailedEvent;
    public static Action onBannerRequestSucceededEvent;
    public static Action onDismissBannerScreenEvent;
    public static Action onShowBannerScreenEvent;
    public static Action<Dictionary<string, object>> onIncentCompletedEvent;

    static InMobiAndroidManager()
    {
        Engine.Resetting += delegate
        {
            onDismissInterstitialScreenEvent = null; onInterstitialFailedEvent = null; onInterstitialInteractionEvent = null;
            onInterstitialLoadedEvent = null; onLeaveApplicationEvent = null; onShowInterstitialScreenEvent = null;
            onBannerInteractionEvent = null; onBannerRequestFailedEvent = null; onBannerRequestSucceededEvent = null;
            onDismissBannerScreenEvent = null; onShowBannerScreenEvent = null; onIncentCompletedEvent = null;
        };
    }

    internal static void Raise(Action handler) { if (handler != null) handler(); }
    internal static void Raise(Action<IMErrorCode> handler, IMErrorCode error) { if (handler != null) handler(error); }
}
