/*
 * Wraps the Google Mobile Ads banner and interstitial objects. Each call destroys the previous ad
 * object, creates a new one and loads a request. The ad is shown from its loaded event, so one
 * call both loads and displays.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class MyAdmobManager : MonoBehaviour {
	
	private GoogleMobileAds.Api.BannerView bannerView;
	private GoogleMobileAds.Api.InterstitialAd interstitial;
	
	
	public void ShowBanner(MyBannerSizeEnum bannerSize)
	{
		string publisherId = "YOUR_ADMOB_BANNER_UNIT_ID";
		
		// The earlier view is removed before a new one takes its place.
		if(bannerView != null)
		{
			bannerView.Destroy();
		}
		
		// Maps the three banner sizes to the Standard, IAB and Leaderboard ad sizes, each placed
		// at the bottom of the screen.
		switch(bannerSize)
		{
			case MyBannerSizeEnum.Banner_320x50:
				bannerView = new GoogleMobileAds.Api.BannerView(
	    			publisherId,
	    		GoogleMobileAds.Api.AdSize.Banner,
	    			AdPosition.Bottom);
				break;
				
			case MyBannerSizeEnum.Banner_468x60:
				bannerView = new GoogleMobileAds.Api.BannerView(
	    			publisherId, 
	    		GoogleMobileAds.Api.AdSize.IABBanner,
	    			AdPosition.Bottom);
				break;
				
			case MyBannerSizeEnum.Banner_728x90:
				bannerView = new GoogleMobileAds.Api.BannerView(
	    			publisherId,
	    		GoogleMobileAds.Api.AdSize.Leaderboard,
	    			AdPosition.Bottom);
				break;
		}
		
		// The handler is attached before LoadAd so the loaded event cannot be missed.
		bannerView.AdLoaded += HandleBannerLoaded;
		bannerView.LoadAd(createAdRequest());	
	}
	
	private void HandleBannerLoaded(object sender, System.EventArgs args){
		bannerView.Show();
	}
	
	public void ShowInterstitial(){
		
		string publisherId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		
		if(interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new GoogleMobileAds.Api.InterstitialAd(publisherId);
		
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.LoadAd(createAdRequest());
	}
	
	
	private void HandleInterstitialLoaded(object sender, System.EventArgs args){
	
		// Shows only once the ad reports it has loaded.
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}
	
	/// <summary>
	/// Every request marks the simulator and one listed device as test devices.
	/// </summary>
	private GoogleMobileAds.Api.AdRequest createAdRequest()
	{
		return new GoogleMobileAds.Api.AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("YOUR_TEST_DEVICE_ID")
			.Build();
	}
	
}
