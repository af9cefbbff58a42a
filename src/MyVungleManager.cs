/*
 * Plays Vungle videos on Android for MyVideoAdManager and pays only for views watched far enough.
 * The SDK is initialized in Start, and its events are subscribed in OnEnable and removed in
 * OnDisable. onVideoViewEvent sets payVideo, and onAdEndEvent reads it to pay and then clears it.
 */
using UnityEngine;

public class MyVungleManager : MonoBehaviour 
{
	public MyVideoAdManager VideoAdManager;
	
	private bool payVideo;
	
	void Start()
	{
		VungleAndroid.init("YOUR_VUNGLE_APP_ID");
	}
	
	void OnEnable()
	{
		VungleAndroidManager.onAdStartEvent += onAdStartEvent;
		VungleAndroidManager.onAdEndEvent += onAdEndEvent;
		VungleAndroidManager.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
		VungleAndroidManager.onVideoViewEvent += onVideoViewEvent;
	}
	
	void OnDisable()
	{
		VungleAndroidManager.onAdStartEvent -= onAdStartEvent;
		VungleAndroidManager.onAdEndEvent -= onAdEndEvent;
		VungleAndroidManager.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;
		VungleAndroidManager.onVideoViewEvent -= onVideoViewEvent;
	}
	
	public void PlayVideo()
	{		
		// When no video is cached, the request moves on to the next network through
		// ShowVideo_TryAnother with "vungle" as the source.
		if(VungleAndroid.isVideoAvailable())
		{
			VungleAndroid.playAd(false, string.Empty);
		}
		else
		{
			VideoAdManager.ShowVideo_TryAnother("vungle");
		}
	}
	
	void onAdStartEvent()
	{
		Debug.Log("My Vungle onAdStartEvent");
	}
	
	void onAdEndEvent()
	{
		if(payVideo)
		{
			VideoAdManager.giveCoinsForPlayingVideo();
		}
		// Reset after every ad, so a later ad that sends no view event is not paid.
		payVideo = false;
	}
	
	void onCachedAdAvailableEvent()
	{
		Debug.Log("My Vungle onCachedAdAvailableEvent");
	}
	
	void onVideoViewEvent(double watched, double length)
	{
		Debug.Log("My Vungle onVideoViewEvent. watched: " + watched + ", length: " + length);
		// The ad can be closed early; a view of 80% of the video or more counts as complete.
		payVideo = watched >= length * 0.8;
	}
}
