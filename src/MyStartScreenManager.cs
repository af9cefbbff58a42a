/*
 * Runs the start screen. Awake wires seven buttons to handlers that play a click and ask the
 * GameManager's MyScreensLoader to open a screen or a dialog. Start first applies the saved sound
 * setting. It then grants the daily free coins and opens their dialog when a new calendar day has
 * begun. The sound state is read from the soundVolume preference, where -100 means muted and any
 * other value means on. The two sound buttons swap visibility, so only one of them is shown at a
 * time.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MyStartScreenManager : MonoBehaviour 
{
	public GameObject ContinueButton;
	public GameObject StartButton;
	public GameObject CoinShopButton;
	public GameObject SoundOnButton;
	public GameObject SoundOffButton;
	public GameObject SelectLanguageButton;
	public GameObject MoreGamesButton;
	
	void Awake() 
	{
		UIEventListener.Get(ContinueButton).onClick = ContinueButtonOnClick;
		UIEventListener.Get(StartButton).onClick = StartButtonOnClick;
		UIEventListener.Get(CoinShopButton).onClick = CoinShopButtonOnClick;
		UIEventListener.Get(SoundOnButton).onClick = SoundOnButtonOnClick;
		UIEventListener.Get(SoundOffButton).onClick = SoundOffButtonOnClick;
		UIEventListener.Get(SelectLanguageButton).onClick = SelectLanguageButtonOnClick;
		UIEventListener.Get(MoreGamesButton).onClick = MoreGamesButtonOnClick;
	}
	
	private void ContinueButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundStartClick();

		// The three entries are used as category, stage and level, in that order, and saved so the
		// play screen opens on that level.
		int[] lastPlayed = MyDatabaseManager.loadLastPlayLevelFromDB();
		
		MyPlayerPrefsManager.saveCategoryToPlay(lastPlayed[0]);
		MyPlayerPrefsManager.saveStageToPlay(lastPlayed[1]);
		MyPlayerPrefsManager.saveLevelToPlay(lastPlayed[2]);
		
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}
	
	private void StartButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundStartClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
	}

	private void MoreGamesButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.InAppAdScreen);
	}
	
	private void SelectLanguageButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.SelectLanguageDialogBox);
	}
		
	private void Start()
	{
		ApplySoundConfig();
	
		if(verifyDailyFreeCoin())
		{
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.DailyFreeCoinDialogBox);
		}
	}
		
	private bool verifyDailyFreeCoin()
	{
		DateTime dailyFreeCoin_DateTime, lastSaved_DateTime;
		string dailyFreeCoin_String, lastSaved_String;
		// Stamps are stored as strings in this invariant format; below only the date part is
		// compared, so the time fields don't change the outcome.
		string format = "ddd dd MMM h:mm tt yyyy";

		int currentCoin = MyPlayerPrefsManager.loadCoin();
		
		dailyFreeCoin_String = DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
		dailyFreeCoin_DateTime = DateTime.ParseExact(dailyFreeCoin_String, format, CultureInfo.InvariantCulture);
		
		//if first time playing
		lastSaved_String = MyPlayerPrefsManager.loadLastFreeCoinDateTime();
		// An empty stored value counts as a first launch: coins are granted, the stamp is written
		// and the dialog is shown.
		if(lastSaved_String.Equals(string.Empty))
		{
			MyPlayerPrefsManager.saveCoin(currentCoin + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(dailyFreeCoin_String);
			return true;
		}
		
		lastSaved_DateTime = DateTime.ParseExact(lastSaved_String, format, CultureInfo.InvariantCulture);
		
		// Only calendar days are compared, so 11:59 PM one day followed by 12:01 AM the next
		// counts as a new day, while two launches on the same day give nothing.
		if(lastSaved_DateTime.Date < dailyFreeCoin_DateTime.Date)
		{
			MyPlayerPrefsManager.saveCoin(currentCoin + MyGameConstants.COIN_FREE_PER_DAY);
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(dailyFreeCoin_String);
			return true;
		}
		else if(lastSaved_DateTime.Date > dailyFreeCoin_DateTime.Date)
		{
			MyPlayerPrefsManager.saveLastFreeCoinDateTime(dailyFreeCoin_String);
			return false;
		}
		
		// On the same day, no coins are given and the stamp is left as it was.
		return false;
	}
	
	private void CoinShopButtonOnClick(GameObject receivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
	
	private void ApplySoundConfig()
	{
		// Run from Start so the mute state and the visible button match the saved preference each
		// time the screen starts.
		if(IsSoundEnabled())
		{
			AudioListener.pause = false;
			AudioListener.volume = 1;
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);
		}
		else
		{
			AudioListener.pause = true;
			AudioListener.volume = 0;
			SoundOnButton.SetActive(false);
			SoundOffButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// This handler mutes. It runs when the visible SoundOnButton is tapped and saves -100, the
	/// value IsSoundEnabled treats as off.
	/// </summary>
	private void SoundOnButtonOnClick(GameObject receivedGO)
	{
		AudioListener.pause = true;
		AudioListener.volume = 0;
		MyPlayerPrefsManager.saveSoundVolume(-100);
		
		SoundOnButton.SetActive(false);
		SoundOffButton.SetActive(true);
	}
	
	private void SoundOffButtonOnClick(GameObject receivedGO)
	{
		AudioListener.pause = false;
		AudioListener.volume = 1;
		// 0 is a value other than -100, so IsSoundEnabled treats it as on.
		MyPlayerPrefsManager.saveSoundVolume(0);
		
		// Played after the listener is unpaused and set to full volume, so the click can be heard.
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		SoundOnButton.SetActive(true);
		SoundOffButton.SetActive(false);
	}
	
	private bool IsSoundEnabled()
	{
		// GetInt returns 0 when the key is missing, so a fresh install counts as sound on.
		int currentVolume = PlayerPrefs.GetInt("soundVolume");
		
		if(currentVolume==-100)
		{
			return false;
		}
	
		return true;
	}
}
