// Stand-in for the Tapjoy SDK: prints what it does and raises the game's events. The currency
// balance is a static value starting at 0; placements have content unless the fill switch is off,
// and shown content is used up until the next request.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public delegate void OnConnectSuccessHandler();
        public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
        public delegate void OnVideoStartHandler();
        public delegate void OnVideoErrorHandler(string status);
        public delegate void OnVideoCompleteHandler();

        public static event OnConnectSuccessHandler OnConnectSuccess;
        public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
        public static event OnVideoStartHandler OnVideoStart;
        public static event OnVideoErrorHandler OnVideoError;
        public static event OnVideoCompleteHandler OnVideoComplete;

        /// <summary>Turns the network's fill on or off.</summary>
        public static bool hasFill = true;
        /// <summary>Currency earned elsewhere, as the Tapjoy server keeps it.</summary>
        public static int balance;
        /// <summary>Whether Connect reaches the Tapjoy service.</summary>
        public static bool online = true;
        public static bool IsConnected { get; private set; }

        static Tapjoy()
        {
            Engine.Resetting += delegate { hasFill = true; balance = 0; online = true; IsConnected = false; };
        }

        public static void Connect()
        {
            if (!online) { Console.WriteLine("Tapjoy: no connection"); return; }
            IsConnected = true;
            Console.WriteLine("Tapjoy: connected");
            if (OnConnectSuccess != null) OnConnectSuccess();
        }

        public static void ShowOffers() { Console.WriteLine("Tapjoy: offer wall shown"); }

        public static void GetCurrencyBalance()
        {
            if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse("coins", balance);
        }

        public static void SpendCurrency(int amount) { balance -= amount; }

        /// <summary>The video starts now and is watched to its end by the next frame.</summary>
        internal static void WatchVideo()
        {
            if (OnVideoStart != null) OnVideoStart();
            Engine.AtNextFrame(delegate
            {
                Console.WriteLine("Tapjoy: video watched");
                if (OnVideoComplete != null) OnVideoComplete();
            });
        }
    }

    public class TJPlacement
    {
        public delegate void OnContentReadyHandler(TJPlacement placement);
        public static event OnContentReadyHandler OnContentReady;

        private readonly string name;
        private bool ready;

        private TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }
        public string GetName() { return name; }

        public void RequestContent()
        {
            ready = Tapjoy.hasFill;
            if (ready && OnContentReady != null) OnContentReady(this);
        }

        public bool IsContentAvailable() { return ready; }
        public bool IsContentReady() { return ready; }

        public void ShowContent()
        {
            ready = false;
            if (name == "VideoPlacement") Tapjoy.WatchVideo();
            else Console.WriteLine("Tapjoy: " + name + " shown and closed");
        }
    }
}
