// Stand-in for the Vungle video ad SDK: prints what it does and raises the manager's events; a
// video is available unless the fill switch is off, and a played video is watched to its end
// unless the skip switch is on.
using System;
using UnityEngine;

public static class VungleAndroid
{
    /// <summary>Turns the network's fill on or off.</summary>
    public static bool hasFill = true;
    /// <summary>The player closes the video after 5 of its 30 seconds.</summary>
    public static bool skipped;

    static VungleAndroid()
    {
        Engine.Resetting += delegate { hasFill = true; skipped = false; };
    }

    public static void init(string appId) { Console.WriteLine("Vungle: initialized"); }
    public static bool isVideoAvailable() { return hasFill; }

    public static void playAd(bool incentivized, string user)
    {
        if (VungleAndroidManager.onAdStartEvent != null) VungleAndroidManager.onAdStartEvent();
        Console.WriteLine(skipped ? "Vungle: video skipped" : "Vungle: video watched");
        if (VungleAndroidManager.onVideoViewEvent != null) VungleAndroidManager.onVideoViewEvent(skipped ? 5 : 30, 30);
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
