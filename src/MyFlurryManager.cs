/*
 * Drives Flurry ads on Android for three ad spaces: banner, interstitial and video. Each show
 * method requests a fetch, and the ad is displayed when the SDK reports the space received. SDK
 * events are wired in OnEnable and unwired in OnDisable, so the callbacks reach this component
 * only while it is enabled. When a space has no ad or fails, banner and interstitial go to
 * MyAdNetworkSelectManager and video goes to MyVideoAdManager, each through a TryAnother method
 * given the name flurry. Two flags stop a banner or interstitial from being displayed twice for
 * one request, and a finished video asks MyVideoAdManager to grant its coins.
 */
using UnityEngine;

public class MyFlurryManager : MonoBehaviour {
    public GameObject AdNetworkSelectManager;
    public MyVideoAdManager VideoAdManager;

    /// <summary>
    /// Keep this list in step with OnDisable. A handler added here but not removed there stays
    /// attached to the static event after this component is disabled.
    /// </summary>
    void OnEnable()
    {
        FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
        FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
        FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
        FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
        FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
        FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
        FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
        FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
        FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
        FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
    }
    void OnDisable()
    {
        FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
        FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
        FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
        FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
        FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
        FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
        FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
        FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
        FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
        FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
    }

    private void Start()
    {
        // Starts the Flurry session with the API key from MyGameConstants.
        FlurryAndroid.onStartSession(MyGameConstants.FLURRY_APP_API_KEY, true, false);
    }

    /// <summary>
    /// Each flag becomes true once a received ad has been displayed for the current request. Each
    /// new request and each failure for that space resets it to false.
    /// </summary>
    private bool isBannerVisible;
    private bool isInterstitialVisible;

    public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
    {
        // An Empty size means no banner is wanted, so no fetch is made and the flag is left
        // unchanged.
        if (selectedBannerSize == MyBannerSizeEnum.Empty)
        {
            return;
        }
        // Clearing the flag before fetching lets the next received banner be displayed.
        isBannerVisible = false;
        FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.FlurryAdPlacementBanner);
    }
    public void ShowInterstitial()
    {
        isInterstitialVisible = false;
        FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FlurryAdPlacementInterstitialOverlay);
    }
    public void PlayVideo()
    {
        // Video has no visibility flag, so every received video ad is displayed.
        FlurryAndroid.fetchAdsForSpace(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FlurryAdPlacementInterstitialOverlay);
    }

    public void DestroyBanner()
    {
        Debug.Log("My Flurry DestroyBanner");
        FlurryAndroid.removeAd(MyGameConstants.FLURRY_ID_BANNER);
    }

    private void adAvailableForSpaceEvent(string adSpace)
    {
        Debug.Log("My Flurry adAvailableForSpaceEvent: " + adSpace);
    }


    private void adNotAvailableForSpaceEvent(string adSpace)
    {
        Debug.Log("My Flurry adNotAvailableForSpaceEvent: " + adSpace);
        // Space names are compared with Equals against the constant IDs; a name that matches none
        // of them is only logged.
        if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
        {
            AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowBanner_TryAnother("flurry");
            isBannerVisible = false;
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
        {
            // The interstitial and video spaces are removed before falling back; the banner space
            // is not.
            FlurryAndroid.removeAd(adSpace);
            AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("flurry");
            isInterstitialVisible = false;
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
        {
            FlurryAndroid.removeAd(adSpace);
            VideoAdManager.ShowVideo_TryAnother("flurry");
        }
    }


    /// <summary>
    /// Routes exactly as adNotAvailableForSpaceEvent does, so both outcomes hand the request to the
    /// same fallback.
    /// </summary>
    private void spaceDidFailToReceiveAdEvent(string adSpace)
    {
        Debug.Log("My Flurry spaceDidFailToReceiveAdEvent: " + adSpace);
        if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
        {
            AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowBanner_TryAnother("flurry");
            isBannerVisible = false;
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
        {
            FlurryAndroid.removeAd(adSpace);
            AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("flurry");
            isInterstitialVisible = false;
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
        {
            FlurryAndroid.removeAd(adSpace);
            VideoAdManager.ShowVideo_TryAnother("flurry");
        }
    }
    private void spaceDidReceiveAdEvent(string adSpace)
    {
        Debug.Log("My Flurry spaceDidReceiveAdEvent: " + adSpace);

        if (adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
        {
            // The flag turns a second received event for the same request into a no-op. For
            // example: fetch, receive (shown, flag true), receive again (ignored).
            if (!isBannerVisible)
            {
                FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.FlurryAdPlacementBanner, 1000);
                isBannerVisible = true;
            }
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
        {
            if (!isInterstitialVisible)
            {
                FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.FlurryAdPlacementInterstitialOverlay, 1000);
                isInterstitialVisible = true;
            }
        }
        else if (adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
        {
            FlurryAndroid.displayAd(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.FlurryAdPlacementInterstitialOverlay, 1000);
        }
    }
    /// <summary>
    /// Removes the finished video space, then hands the coin grant to MyVideoAdManager.
    /// </summary>
    private void onVideoCompletedEvent(string adSpace)
    {
        FlurryAndroid.removeAd(adSpace);
        Debug.Log("My Flurry onVideoCompletedEvent: " + adSpace);
        VideoAdManager.giveCoinsForPlayingVideo();
    }
    private void onAdClosedEvent(string adSpace)
    {
        Debug.Log("My Flurry onAdClosedEvent: " + adSpace);
        // A closed ad of any space is removed. The flags are not reset here, so the next request's
        // own reset decides whether the next ad is displayed.
        FlurryAndroid.removeAd(adSpace);
    }
    /// <summary>
    /// This handler and the render-failed, clicked and opened handlers only log.
    /// </summary>
    private void onApplicationExitEvent(string adSpace)
    {
        Debug.Log("My Flurry onApplicationExitEvent: " + adSpace);
    }



    private void onRenderFailedEvent(string adSpace)
    {
        Debug.Log("My Flurry onRenderFailedEvent: " + adSpace);
    }

    private void onAdClickedEvent(string adSpace)
    {
        Debug.Log("My Flurry onAdClickedEvent: " + adSpace);
    }
    private void onAdOpenedEvent(string adSpace)
    {
        Debug.Log("My Flurry onAdOpenedEvent: " + adSpace);
    }
}
