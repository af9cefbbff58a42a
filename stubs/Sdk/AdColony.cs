// Stand-in for the AdColony video ad SDK: prints what it does and raises the game's callbacks.
// A rewarded video is ready unless the fill switch is off; a shown video is watched to its end.
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool adWasShown);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);

    /// <summary>Turns the network's fill on or off.</summary>
    public static bool hasFill = true;
    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;

    static AdColony()
    {
        Engine.Resetting += delegate { hasFill = true; OnVideoFinished = null; OnV4VCResult = null; };
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        System.Console.WriteLine("AdColony: configured");
    }

    public static bool IsV4VCAvailable(string zoneId) { return hasFill; }

    public static void OfferV4VC(bool postPopup, string zoneId) { ShowV4VC(postPopup, zoneId); }

    public static void ShowV4VC(bool postPopup, string zoneId)
    {
        System.Console.WriteLine("AdColony: rewarded video watched");
        if (OnVideoFinished != null) OnVideoFinished(true);
        if (OnV4VCResult != null) OnV4VCResult(true, "coins", 1);
    }
}
