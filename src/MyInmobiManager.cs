/*
 * Connects the game to the InMobi Android plugin. It subscribes to the plugin's events in Awake,
 * initializes the SDK in Start, and offers banner and interstitial calls. When a banner or
 * interstitial request fails, it asks the MyAdNetworkSelectManager on AdNetworkSelectManager to
 * try another network and passes "inmobi". The disableInterstitial flag lets only the first load
 * or failure event after each ShowInterstitial take effect, so one request is shown or handed on
 * at most once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInmobiManager : MonoBehaviour {
	public GameObject AdNetworkSelectManager;
	private bool disableInterstitial;			// Interstitials receives multiple allways on load calls, so we have to cancel them

	/// <summary>
	/// Handlers are attached in Awake, before Start initializes the SDK, so they are in place
	/// before any request can be made.
	/// </summary>
	void Awake(){
		// Add delegates
		InMobiAndroidManager.onDismissInterstitialScreenEvent += onDismissInterstitialScreenEvent;
		InMobiAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialInteractionEvent += onInterstitialInteractionEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
		InMobiAndroidManager.onLeaveApplicationEvent += onLeaveApplicationEvent;
		InMobiAndroidManager.onShowInterstitialScreenEvent += onShowInterstitialScreenEvent;
		InMobiAndroidManager.onBannerInteractionEvent += onBannerInteractionEvent;
		InMobiAndroidManager.onBannerRequestFailedEvent += onBannerRequestFailedEvent;
		InMobiAndroidManager.onBannerRequestSucceededEvent += onBannerRequestSucceededEvent;
		InMobiAndroidManager.onDismissBannerScreenEvent += onDismissBannerScreenEvent;
		InMobiAndroidManager.onShowBannerScreenEvent += onShowBannerScreenEvent;
		InMobiAndroidManager.onIncentCompletedEvent += onIncentCompletedEvent;
	}

	void Start(){
		InitializeInmobi ();
	}

	// Initialize Inmobi
	public void InitializeInmobi(){
		string appId = "YOUR_INMOBI_APP_ID";
		Dictionary<string, string> imParam = new Dictionary<string, string>(); 
		// The only extra parameter passed at init is an age of 17.
		imParam.Add("age","17");                                               
		InMobiAndroid.init(appId, imParam);
	}

	// Show banner
	public void ShowBanner(MyBannerSizeEnum selectedBannerSize){
		string appId = "YOUR_INMOBI_APP_ID";
		int my_refreshRate = 30;
		// A size outside these three cases creates no banner and raises no failure event.
		switch (selectedBannerSize) {
		case MyBannerSizeEnum.Banner_320x50:
			InMobiAndroid.createBanner (InMobiAdPosition.NONE, appId, InMobiAdSize.BANNER_320X50, my_refreshRate);
			break;
		case MyBannerSizeEnum.Banner_468x60:
			InMobiAndroid.createBanner (InMobiAdPosition.NONE, appId, InMobiAdSize.BANNER_468X60, my_refreshRate);
			break;
		case MyBannerSizeEnum.Banner_728x90:
			InMobiAndroid.createBanner (InMobiAdPosition.NONE, appId, InMobiAdSize.BANNER_728X90, my_refreshRate);
			break;
		}
	}

	// Show interstitial
	public void ShowInterstitial(){
		// This re-arms the flag, so the first loaded or failed event for this new request is acted
		// on.
		disableInterstitial = false;

		string appId = "YOUR_INMOBI_APP_ID";
		InMobiAndroid.loadInterstitial(appId); 
	}

	// Destroy banner
	public void DestroyBanner(){
		InMobiAndroid.destroyBanner ();
	}

	#region Banner Events
	// Called if banner request fails
	private void onBannerRequestFailedEvent(IMErrorCode error){
		Debug.Log ("My Inmobi onBannerRequestFailedEvent");
		// Show another add
		AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager> ().ShowBanner_TryAnother ("inmobi");
	}
	/// <summary>
	/// These remaining banner events are subscribed but take no action.
	/// </summary>
	private void onBannerRequestSucceededEvent(){}
	private void onDismissBannerScreenEvent(){}
	private void onShowBannerScreenEvent(){}
	private void onBannerInteractionEvent(Dictionary<string, object> data){}
	#endregion

	#region Interstitial Events
	// Called if Interstitial request fails
	private void onInterstitialFailedEvent(IMErrorCode error){
		Debug.Log ("My Inmobi onInterstitialFailedEvent");
		// Only the first failure after ShowInterstitial falls back to another network. Repeats are
		// ignored until ShowInterstitial runs again.
		if (!disableInterstitial) {
			// Show another add
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager> ().ShowInterstitial_TryAnother ("inmobi");
			disableInterstitial = true;
		}
	}

	private void onInterstitialLoadedEvent(){ // Shows add
		// The ad is shown on the first load event, and later ones are blocked. The flag is shared,
		// so a failure that arrives after a successful load is ignored as well.
		if (!disableInterstitial) {
			InMobiAndroid.showInterstitial();
			disableInterstitial = true;
		}
	}
	/// <summary>
	/// These remaining interstitial events are subscribed but take no action.
	/// </summary>
	private void onDismissInterstitialScreenEvent(){}
	private void onInterstitialInteractionEvent(Dictionary<string, object> data){}
	private void onLeaveApplicationEvent(){}
	private void onShowInterstitialScreenEvent(){}
	private void onIncentCompletedEvent(Dictionary<string ,object> data){}
	#endregion
}
