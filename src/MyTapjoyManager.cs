/*
 * Connects the Tapjoy SDK and serves three placements: a notice shown as soon as its content is
 * ready, an interstitial and a rewarded video. When a placement has no ready content, the request
 * is passed back to MyAdNetworkSelectManager or MyVideoAdManager with "tapjoy" as the source. SDK
 * events are subscribed in OnEnable and removed in OnDisable. A connect success creates the
 * placements and requests the currency balance; that balance is added to the local coins and then
 * spent in the SDK.
 */
using UnityEngine;
using TapjoyUnity;

public class MyTapjoyManager : MonoBehaviour 
{
	public UILabel TopBarCoinLabel;
	public MyVideoAdManager VideoAdManager;
	public GameObject AdNetworkSelectManager;
	
	public TJPlacement Placement_Notice; 
	public TJPlacement Placement_Video; 
	public TJPlacement Placement_Interstitial; 
	
	/// <summary>
	/// Set only right after this class shows its video placement; HandleVideoComplete pays only
	/// while it is set and then clears it, so one view pays once.
	/// </summary>
	private bool payVideo;
	
	void OnEnable()
	{
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		
		Tapjoy.OnVideoStart += HandleVideoStart;
		Tapjoy.OnVideoError += HandleVideoError;
		Tapjoy.OnVideoComplete += HandleVideoComplete;
		
		// Connecting after the handlers are attached means a success event raised by this call
		// reaches HandleConnectSuccess.
		TapjoyConnect();
	}
	
	void OnDisable()
	{
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;

		TJPlacement.OnContentReady -= HandlePlacementContentReady;

		Tapjoy.OnVideoStart -= HandleVideoStart;
		Tapjoy.OnVideoError -= HandleVideoError;
		Tapjoy.OnVideoComplete -= HandleVideoComplete;
	}
	
	public void TapjoyConnect()
	{
		// Skipped when the SDK is already connected, for example when this object is disabled and
		// enabled again.
		if(!Tapjoy.IsConnected) 
		{
			Tapjoy.Connect();
		} 
	} 
	
	public void ShowInterstitial()
	{
		if(Placement_Interstitial != null && Placement_Interstitial.IsContentAvailable())
		{
			// Content that is available but not yet ready is treated like no content, and another
			// network is tried.
			if(Placement_Interstitial.IsContentReady())
			{
				Placement_Interstitial.ShowContent();
				// Shown content is used up, so the next one is requested now.
				Placement_Interstitial.RequestContent();
			}
			else
			{
				AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("tapjoy");
			}
		}
		else
		{
			AdNetworkSelectManager.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial_TryAnother("tapjoy");
		}
	}
	
	public void PlayVideo()
	{
		if(Placement_Video != null && Placement_Video.IsContentAvailable())
		{
			if(Placement_Video.IsContentReady())
			{
				Placement_Video.ShowContent();
				// Shown content is used up, so the next one is requested now.
				Placement_Video.RequestContent();
				// Set after ShowContent, so only this shown video can earn the reward in
				// HandleVideoComplete.
				payVideo = true;
			}
			else
			{
				VideoAdManager.ShowVideo_TryAnother("tapjoy");
			}
		}
		else
		{
			VideoAdManager.ShowVideo_TryAnother("tapjoy");
		}
	}
	
	public void TapjoyOfferWall_OnClick()
	{
		Tapjoy.ShowOffers();
	}
	
	public void TapjoyReceiveEarnedMoney()
	{
		// See HandleGetCurrencyBalanceResponse for how to reward player
		Tapjoy.GetCurrencyBalance();
	}
	
	
	void RequestNoticePlacement()
	{
		// Created only while the field is null; later calls do nothing, even when the placement
		// was assigned in the inspector.
		if(Placement_Notice == null) 
		{
			Placement_Notice = TJPlacement.CreatePlacement("NoticePlacement");
			if(Placement_Notice != null) 
			{
				Placement_Notice.RequestContent();
			}
		}
	}
	
	void RequestVideoPlacement()
	{
		if(Placement_Video == null) 
		{
			Placement_Video = TJPlacement.CreatePlacement("VideoPlacement");
			if(Placement_Video != null) 
			{
				Placement_Video.RequestContent();
			}
		}
	}
	
	void RequestInterstitialPlacement()
	{
		if(Placement_Interstitial == null) 
		{
			Placement_Interstitial = TJPlacement.CreatePlacement("InterstitialPlacement");
			if(Placement_Interstitial != null) 
			{
				Placement_Interstitial.RequestContent();
			}
		}
	}
		
	public void HandleConnectSuccess() 
	{
		RequestNoticePlacement();
		RequestVideoPlacement();
		RequestInterstitialPlacement();
		
		// Every connect also requests the currency balance, and the response handler credits it to
		// the coins.
		TapjoyReceiveEarnedMoney();
	}
	
	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance) 
	{
		// The whole reported balance is added locally and then spent through the SDK, which keeps
		// the same currency from being credited twice; for example, 50 local coins and a balance
		// of 20 give 70.
		int currentCoin = MyPlayerPrefsManager.loadCoin();
		MyPlayerPrefsManager.saveCoin(currentCoin + balance);
		if(TopBarCoinLabel != null && TopBarCoinLabel.enabled)
		{
			TopBarCoinLabel.text = (currentCoin+balance).ToString();
		}
		Tapjoy.SpendCurrency(balance);
	}

	public void HandlePlacementContentReady(TJPlacement placement)
	{
		// Only the notice placement is shown automatically; ready events for the video and
		// interstitial placements wait for PlayVideo or ShowInterstitial.
		if(placement.IsContentAvailable()&& placement.GetName() == "NoticePlacement")
		{
			placement.ShowContent();
		}
	}	
		
	public void HandleVideoStart()
	{
	}
	
	public void HandleVideoError(string status)
	{
		// A video error hands the request back to MyVideoAdManager with "tapjoy" as the source.
		VideoAdManager.ShowVideo_TryAnother("tapjoy");
	}
	
	public void HandleVideoComplete()
	{
		if(payVideo)
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}
		// Cleared even when nothing was paid, so the flag never carries over to the next video.
		payVideo = false;
	}
}
