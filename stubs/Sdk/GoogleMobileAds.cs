// Stand-in for the Google Mobile Ads SDK: prints what it does and raises AdLoaded when the
// network has fill (a public static switch).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public readonly int width, height;
        private AdSize(int width, int height) { this.width = width; this.height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize IABBanner = new AdSize(468, 60);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);
    }

    public class AdRequest
    {
        /// <summary>Turns the network's fill on or off.</summary>
        public static bool hasFill = true;

        static AdRequest()
        {
            UnityEngine.Engine.Resetting += delegate { hasFill = true; };
        }

        public class Builder
        {
            private readonly List<string> devices = new List<string>();
            public Builder AddTestDevice(string deviceId) { devices.Add(deviceId); return this; }
            /// <summary>
            /// The test devices are dropped, and the request built carries nothing.
            /// </summary>
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        private readonly AdSize size;
        public event EventHandler<EventArgs> AdLoaded;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.size = size; }

        public void LoadAd(AdRequest request)
        {
            // With no fill nothing is raised; the SDK raises AdFailedToLoad, an event this stub
            // does not have.
            if (AdRequest.hasFill && AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public void Show() { Console.WriteLine("Admob: banner " + size.width + "x" + size.height + " shown"); }
        public void Destroy() { Console.WriteLine("Admob: banner removed"); }
    }

    public class InterstitialAd
    {
        private bool loaded;
        public event EventHandler<EventArgs> AdLoaded;
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = AdRequest.hasFill;
            if (loaded && AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show() { Console.WriteLine("Admob: interstitial watched and closed"); loaded = false; }
        public void Destroy() { loaded = false; }
    }
}
