// Stand-in for the Flurry ads SDK: prints what it does and raises the manager's events; a fetch
// receives an ad unless the fill switch is off, and a full-screen ad is watched to its end.
using System;
using UnityEngine;

public enum FlurryAdPlacement { FlurryAdPlacementBanner, FlurryAdPlacementInterstitialOverlay }

public static class FlurryAndroid
{
    /// <summary>Turns the network's fill on or off.</summary>
    public static bool hasFill = true;

    static FlurryAndroid()
    {
        Engine.Resetting += delegate { hasFill = true; };
    }

    public static void onStartSession(string apiKey, bool enableAds, bool testMode) { Console.WriteLine("Flurry: session started"); }

    public static void fetchAdsForSpace(string space, FlurryAdPlacement placement)
    {
        Raise(hasFill ? FlurryAndroidManager.spaceDidReceiveAdEvent : FlurryAndroidManager.spaceDidFailToReceiveAdEvent, space);
    }

    public static void displayAd(string space, FlurryAdPlacement placement, long timeout)
    {
        Raise(FlurryAndroidManager.onAdOpenedEvent, space);
        if (placement == FlurryAdPlacement.FlurryAdPlacementBanner) { Console.WriteLine("Flurry: banner shown"); return; }
        Console.WriteLine("Flurry: full-screen ad watched");
        Raise(FlurryAndroidManager.onVideoCompletedEvent, space);
        Raise(FlurryAndroidManager.onAdClosedEvent, space);
    }

    public static void removeAd(string space) { }

    private static void Raise(Action<string> handler, string space) { if (handler != null) handler(space); }
}

public static class FlurryAndroidManager
{
    public static Action<string> adAvailableForSpaceEvent;
    public static Action<string> adNotAvailableForSpaceEvent;
    public static Action<string> onAdClosedEvent;
    public static Action<string> onApplicationExitEvent;
    public static Action<string> onRenderFailedEvent;
    public static Action<string> spaceDidFailToReceiveAdEvent;
    public static Action<string> spaceDidReceiveAdEvent;
    public static Action<string> onAdClickedEvent;
    public static Action<string> onAdOpenedEvent;
    public static Action<string> onVideoCompletedEvent;
}
