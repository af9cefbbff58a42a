// Stand-in for the Vungle video ad SDK: prints what it does and raises the manager's events; a
// video is available unless the fill switch is off, and a played video is watched to its end.
using System;
using UnityEngine;

public static class VungleAndroid
{
    /// <summary>Turns the network's fill on or off.</summary>
    public static bool hasFill = true;

    static VungleAndroid()
    {
        Engine.Resetting += delegate { hasFill = true; };
    }

    public static void init(string appId) { Console.WriteLine("Vungle: initialized"); }
    public static bool isVideoAvailable() { return hasFill; }

    public static void playAd(bool incentivized, string user)
    {
        if (VungleAndroidManager.onAdStartEvent != null) VungleAndroidManager.onAdStartEvent();
        Console.WriteLine("Vungle: video watched");
        if (VungleAndroidManager.onVideoViewEvent != null) VungleAndroidManager.onVideoViewEvent(30, 30);
        if (VungleAndroidManager.onAdEndEvent != null) VungleAndroidManager.onAdEndEvent();
    }
}

public static class VungleAndroidManager
{
    public static Action onAdStartEvent;
    public static Action onAdEndEvent;
    public static Action onCachedAdAvailableEvent;
    public static Action<double, double> onVideoViewEvent;
}
