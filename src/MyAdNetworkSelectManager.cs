/*
 * Picks which ad networks show banners and interstitials and sends the requests to the matching
 * manager objects. On start, unless the player has gone ad-free, it sizes a banner for the screen,
 * moves the banner backdrop to make room, then asks a web service for network names. Banner and
 * interstitial calls are routed by those lowercase names, and a name it does not recognise falls
 * back to a default network. The TryAnother methods let a failed network hand over to one other
 * network.
 */
using UnityEngine;
using System.Collections;

public class MyAdNetworkSelectManager : MonoBehaviour {
	
	public GameObject AdmobBannerBack;
	
	public GameObject AdmobManager;
	public GameObject InmobiManager;
	public GameObject FlurryManager;
	
	public GameObject TapjoyManager;
	
	public string SelectedAdNetworkForBanner = "admob";
	public string SelectedAdNetworkForInterstitial = "inmobi";
	
	public MyBannerSizeEnum SelectedBannerSize = MyBannerSizeEnum.Empty;
	
	/// <summary>
	/// Toggles on each call, so only every other failure report switches networks and a second
	/// failure in a row stops there instead of looping.
	/// </summary>
	bool alreadyTriedBanner = false;
	/// <summary>
	/// Swaps between flurry and inmobi, removing the failed banner first; any other sender name
	/// still flips the flag but shows nothing.
	/// </summary>
	public void ShowBanner_TryAnother(string from)
	{
		if(alreadyTriedBanner==true)
		{
			alreadyTriedBanner=false;
		}
		else
		{
			alreadyTriedBanner=true;
			if(from.Equals("flurry"))
			{
				FlurryManager.GetComponent<MyFlurryManager>().DestroyBanner();
				InmobiManager.GetComponent<MyInmobiManager>().ShowBanner(SelectedBannerSize);
			}
			else if(from.Equals("inmobi"))
			{
				InmobiManager.GetComponent<MyInmobiManager>().DestroyBanner();
				FlurryManager.GetComponent<MyFlurryManager>().ShowBanner(SelectedBannerSize);
			}
		}
	}
	
	
	/// <summary>
	/// Same alternating guard as the banner one, but kept separately so banner and interstitial
	/// fallbacks do not block each other.
	/// </summary>
	bool alreadyTriedInterstitial = false;
	/// <summary>
	/// Walks a ring of flurry to inmobi to tapjoy to flurry, one step for each accepted failure
	/// report.
	/// </summary>
	public void ShowInterstitial_TryAnother(string from)
	{
		if(alreadyTriedInterstitial==true)
		{
			alreadyTriedInterstitial=false;
		}
		else
		{
			alreadyTriedInterstitial=true;
			if(from.Equals("flurry"))
			{
				InmobiManager.GetComponent<MyInmobiManager>().ShowInterstitial();
			}
			else if(from.Equals("inmobi"))
			{
				TapjoyManager.GetComponent<MyTapjoyManager>().ShowInterstitial();
			}
			else if(from.Equals("tapjoy"))
			{
				FlurryManager.GetComponent<MyFlurryManager>().ShowInterstitial();
			}
		}
	}
	
	
	
	/// <summary>
	/// A loadAdFree value of 0 means ads are shown; any other value leaves the banner size Empty
	/// and skips the web lookup.
	/// </summary>
	void Start(){
		
		if(MyPlayerPrefsManager.loadAdFree()==0)
		{
			SelectedBannerSize = CreateSpaceForBanner();
			StartCoroutine(SelectAdNetworkToUseFromWeb());
		}
	}
	
	/// <summary>
	/// Posts the platform and bundle name, then reads the reply as banner name, a bar, then
	/// interstitial name. For example, "Flurry|AdMob" becomes banner "flurry" and interstitial
	/// "admob".
	/// </summary>
	IEnumerator SelectAdNetworkToUseFromWeb(){
		
	
		WWWForm form = new WWWForm();
		form.AddField("platform", "1");
		form.AddField("bundle_name", "com.example.word");
		
		WWW webData = new WWW ("http://ads.example/select_ad_network_v2.php", form);
		
		
		// Waits until the request finishes or fails before the reply is read.
		yield return webData;
		
		if (webData.error != null)
		{		
			//Use admob by default when downloading failed
			SelectedAdNetworkForBanner = "admob";
			SelectedAdNetworkForInterstitial = "inmobi";
			
		}
		else
		{
			
			// Split always yields at least one element, so index 0 exists; an empty reply gives ""
			// and later falls through to admob.
			string[] adNetworks = webData.text.ToLower().Split('|');
			SelectedAdNetworkForBanner = adNetworks[0];	
			// A reply with no separator keeps the default interstitial network.
			if(adNetworks.Length > 1)
			{
				SelectedAdNetworkForInterstitial = adNetworks[1];
			}
			
		}
			
		// A banner is requested only when CreateSpaceForBanner picked a size, which is also when
		// the backdrop was moved.
		if(SelectedBannerSize!=MyBannerSizeEnum.Empty)
		{
			if(SelectedAdNetworkForBanner.Equals("admob"))
			{
				AdmobManager.GetComponent<MyAdmobManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("inmobi"))
			{
				InmobiManager.GetComponent<MyInmobiManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("flurry"))
			{
				FlurryManager.GetComponent<MyFlurryManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("none"))
			{
				//do nothing
			}
			else
			{
				// Unknown banner names fall back to admob.
				AdmobManager.GetComponent<MyAdmobManager>().ShowBanner(SelectedBannerSize);
			}
		}
		
	}
	
	/// <summary>
	/// Requests the selected network's banner again at the size chosen on start.
	/// </summary>
	public void ReloadBanner()
	{
		if(SelectedBannerSize!=MyBannerSizeEnum.Empty)
		{
			// No explicit destroy here because MyAdmobManager.ShowBanner removes its own earlier
			// view before creating a new one.
			if(SelectedAdNetworkForBanner.Equals("admob"))
			{
				AdmobManager.GetComponent<MyAdmobManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("inmobi"))
			{
				InmobiManager.GetComponent<MyInmobiManager>().DestroyBanner();
				InmobiManager.GetComponent<MyInmobiManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("flurry"))
			{
				FlurryManager.GetComponent<MyFlurryManager>().DestroyBanner();
				FlurryManager.GetComponent<MyFlurryManager>().ShowBanner(SelectedBannerSize);
			}
			else if(SelectedAdNetworkForBanner.Equals("none"))
			{
				//do nothing
			}
			else
			{
				AdmobManager.GetComponent<MyAdmobManager>().ShowBanner(SelectedBannerSize);
			}
		}
	}
	
	/// <summary>
	/// Checks the ad-free setting on every call, so buying it takes effect without a restart.
	/// </summary>
	public void ShowInterstitial()
	{
		if(MyPlayerPrefsManager.loadAdFree()==0)
		{
			if(SelectedAdNetworkForInterstitial.Equals("admob"))
			{
				AdmobManager.GetComponent<MyAdmobManager>().ShowInterstitial();
			}
			else if(SelectedAdNetworkForInterstitial.Equals("inmobi"))
			{
				InmobiManager.GetComponent<MyInmobiManager>().ShowInterstitial();
			}
			else if(SelectedAdNetworkForInterstitial.Equals("flurry"))
			{
				FlurryManager.GetComponent<MyFlurryManager>().ShowInterstitial();
			}
			else if(SelectedAdNetworkForInterstitial.Equals("none"))
			{
				//do nothing
			}
			else
			{
				// Unknown interstitial names fall back to inmobi.
				InmobiManager.GetComponent<MyInmobiManager>().ShowInterstitial();
			}
		}
	}
	
	/// <summary>
	/// Chooses the widest standard banner that fits the screen width, then raises the backdrop by
	/// that banner's height plus a fifth. It returns Empty if the density is unknown or anything
	/// throws.
	/// </summary>
	MyBannerSizeEnum CreateSpaceForBanner(){
		try
		{			
			float deviceScreenDPI = GetDeviceDensityDPI();
			
			if(deviceScreenDPI<=0)
			{
				return MyBannerSizeEnum.Empty;
			}
			
			// Scale factor from density-independent units to pixels; for example, 320 dpi gives 2.
			float screenDPIdividedBy160 = deviceScreenDPI / 160;
			
			Debug.Log("My screenDPIdividedBy160: " +  screenDPIdividedBy160.ToString());
			
			// With factor 2, a width of at least 1456 pixels picks 728x90, at least 936 picks
			// 468x60, and anything narrower picks 320x50.
			if(Screen.width>=screenDPIdividedBy160*728)
			{
				if(Screen.dpi>0)
				{
					float cBannerHeightAt160dpi = 90;					
					// Converts the banner height to pixels and then to a frame 768 units tall. For
					// example, 90 at 320 dpi is 180 pixels, and on a 1536-pixel screen that
					// becomes 90 units, or 108 after the extra fifth.
					float bannerHeight = cBannerHeightAt160dpi / 160 * deviceScreenDPI  * 768 / Screen.height;
					bannerHeight = bannerHeight + (bannerHeight / 5); //add some extra space to show it not at edge
					
					float oldYcoord = AdmobBannerBack.transform.localPosition.y;					
					// Adds to the current local y rather than setting it, so each call moves the
					// backdrop further up.
					AdmobBannerBack.transform.localPosition = new Vector3(0, oldYcoord + (bannerHeight), 0);	
					
					return MyBannerSizeEnum.Banner_728x90;
				}
			}
			else if(Screen.width>=screenDPIdividedBy160*468)
			{
				if(Screen.dpi>0)
				{
					float cBannerHeightAt160dpi = 60;					
					float bannerHeight = cBannerHeightAt160dpi / 160 * deviceScreenDPI  * 768 / Screen.height;
					bannerHeight = bannerHeight + (bannerHeight / 5); //add some extra space to show it not at edge
					
					float oldYcoord = AdmobBannerBack.transform.localPosition.y;					
					AdmobBannerBack.transform.localPosition = new Vector3(0, oldYcoord + (bannerHeight), 0);
					
					return MyBannerSizeEnum.Banner_468x60;
				}
			}
			else
			{
					// This narrowest branch has no Screen.dpi check, so it still returns a size
					// when Screen.dpi is 0 but the Android density is known.
					float cBannerHeightAt160dpi = 50;
					float bannerHeight = cBannerHeightAt160dpi / 160 * deviceScreenDPI  * 768 / Screen.height;
					bannerHeight = bannerHeight + (bannerHeight / 5); //add some extra space to show it not at edge
					
					float oldYcoord = AdmobBannerBack.transform.localPosition.y;					
					AdmobBannerBack.transform.localPosition = new Vector3(0, oldYcoord + (bannerHeight), 0);
					
					return MyBannerSizeEnum.Banner_320x50;
			}
			
			// Reached only when a wider size fits but Screen.dpi is not positive.
			return MyBannerSizeEnum.Empty;
		}
		catch(System.Exception)
		{
			return MyBannerSizeEnum.Empty;
		}
	}

	/// <summary>
	/// Returns the density bucket used to scale banners, or 0 when it cannot be found.
	/// </summary>
	private float GetDeviceDensityDPI()
	{
		try
		{
		
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaClass cls_DisplayMetrics = new AndroidJavaClass("android.util.DisplayMetrics");
			AndroidJavaObject obj_DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
			AndroidJavaObject obj_Activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject> ("getWindowManager"); 
			AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject> ("getDefaultDisplay");
			
			// getMetrics fills the passed DisplayMetrics object in place, so densityDpi is read
			// from it afterwards.
			obj_Display.Call("getMetrics", obj_DisplayMetrics);
			
			int densityDpi = obj_DisplayMetrics.Get<int>("densityDpi");														
			return densityDpi;
			
		}
		else
		{
			float screenDPI = Screen.dpi;
			
			// Unity reports 0 when the dpi is unknown, and the caller treats 0 as no banner.
			if(screenDPI==0)
			{
				return 0;
			}
			else if (screenDPI<=120)
			{
				return 120;
			}
			else if(screenDPI<=160)
			{
				return 160;
			}
			else if(screenDPI<=240)
			{
				return 240;
			}
			else if(screenDPI<=320)
			{
				return 320;
			}		
			else if(screenDPI<=480)
			{
				return 480;
			}
			else if(screenDPI<=640)
			{
				return 640;
			}
			
			// Densities above 640 are passed through unrounded.
			return screenDPI;
		}
		}
		catch(System.Exception)	
		{
			// Any failure, including a JNI call throwing, reads as an unknown density.
			return 0;	
		}
	}
}
