/*
 * Decides whether a rewarded video may play today and chains the ad network managers. ShowVideo
 * starts with the Flurry manager. A manager with nothing to show calls ShowVideo_TryAnother with
 * its own name, which moves on to AdColony, then Vungle, then Tapjoy. After Tapjoy, or once the
 * daily limit is reached, a localized toast is shown instead. Managers call
 * giveCoinsForPlayingVideo after a paid view, which adds the reward and counts the play toward the
 * limit.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyVideoAdManager : MonoBehaviour 
{	
	public UILabel TopBarCoinLabel;
	public MyVungleManager VungleManager;
	public MyFlurryManager FlurryManager;
	public MyAdColonyManager AdColonyManager;
	public MyTapjoyManager TapjoyManager;
	
	public void ShowVideo_TryAnother(string from)
	{		
		// Every fallback step runs verifyIfPlayVideo again, which also resets the daily count when
		// the day has changed.
		if(verifyIfPlayVideo())
		{
			if(String.Equals(from, "flurry"))
			{
				AdColonyManager.Initialize();
				AdColonyManager.PlayVideo();
			}
			else if(String.Equals(from, "adcolony"))
			{
				VungleManager.PlayVideo();
			}
			else if(String.Equals(from, "vungle"))
			{
				TapjoyManager.PlayVideo();
			}
			else if(String.Equals(from, "tapjoy"))
			{
				// Tapjoy is the last network in the chain, so running out there ends with the
				// toast.
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("AdColonyTryTomorrow"));
			}
		}
		else
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("AdColonyTryTomorrow"));
		}
	}
	
	public void ShowVideo()
	{		
		if(verifyIfPlayVideo())
		{
			FlurryManager.PlayVideo();
		}
		else
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenToastMessage(Localization.Get("AdColonyTryTomorrow"));
		}
	}
	
	public void giveCoinsForPlayingVideo()
	{
		int currentCoin = MyPlayerPrefsManager.loadCoin();
		// Example: 40 coins and a reward of 10 would save 50, show 50 on the top bar if it is
		// enabled, and add one play to today's count.
		MyPlayerPrefsManager.saveCoin(currentCoin + MyGameConstants.COIN_WATCH_VIDEO);
		if(TopBarCoinLabel != null && TopBarCoinLabel.enabled)
		{
			TopBarCoinLabel.text = (currentCoin + MyGameConstants.COIN_WATCH_VIDEO).ToString();
		}
		
		MyPlayerPrefsManager.saveVideoPlayTimes(MyPlayerPrefsManager.loadVideoPlayTimes() + 1); //increments 1
	}
	
	public bool verifyIfPlayVideo()
	{
		DateTime now_DateTime, lastSaved_DateTime;
		string now_String, lastSaved_String;
		// Stamps are written and parsed with this same invariant format, and only their date part
		// is compared below.
		string format = "MM-dd-yy hh:mm:ss";
		
		now_String = DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
		now_DateTime = DateTime.ParseExact(now_String, format, CultureInfo.InvariantCulture);
		
		//if first time playing
		lastSaved_String = MyPlayerPrefsManager.loadLastVideoDateTime();
		// First run: the counter starts at 0, the stamp is written and the video is allowed.
		if(lastSaved_String.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveVideoPlayTimes(0);
			MyPlayerPrefsManager.saveLastVideoDateTime(now_String);
			return true;
		}
		
		lastSaved_DateTime = DateTime.ParseExact(lastSaved_String, format, CultureInfo.InvariantCulture);
		
		// A new day resets the counter to 0 and allows the video; a saved day in the future only
		// rewrites the stamp and refuses this time.
		if(lastSaved_DateTime.Date < now_DateTime.Date)
		{
			MyPlayerPrefsManager.saveVideoPlayTimes(0);
			MyPlayerPrefsManager.saveLastVideoDateTime(now_String);
			return true;
		}
		else if(lastSaved_DateTime.Date > now_DateTime.Date)
		{
			MyPlayerPrefsManager.saveLastVideoDateTime(now_String);
			return false;
		}
		
		int videoTimes = MyPlayerPrefsManager.loadVideoPlayTimes();
		// On the same day, a video is allowed while fewer than MAX_VIDEO_PLAY_PER_DAY paid views
		// are counted; with a limit of 3, counts 0 to 2 pass and 3 is refused.
		if(videoTimes < MyGameConstants.MAX_VIDEO_PLAY_PER_DAY)
		{
			return true;
		}
		
		return false;
	}
}
