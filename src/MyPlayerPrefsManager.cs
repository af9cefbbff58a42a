/*
 * Wraps Unity PlayerPrefs in static load and save methods, one pair for each persisted setting or
 * counter, each pair under its own fixed key. Unity returns 0 for a missing int key and an empty
 * string for a missing string key, so these loads give those values on first run. The three ToPlay
 * loaders differ: they turn 0 into 1. The free-heart timestamp is the one value with logic.
 * saveLastFreeHeartDateTime writes a formatted local time, and secondsFromLastFreeEnergy parses it
 * back to measure elapsed whole seconds, creating or resetting the stamp when it is missing or
 * unreadable.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class MyPlayerPrefsManager
{

    /// <summary>
    /// Every member is static, so an instance made here carries no state.
    /// </summary>
    public MyPlayerPrefsManager()
    {
    }

    /// <summary>
    /// Returns whatever string was last saved; nothing here parses or checks it, and a missing key
    /// gives an empty string.
    /// </summary>
    public static string loadLastVideoDateTime()
    {
        return PlayerPrefs.GetString("lastVideoDateTime");
    }

    public static void saveLastVideoDateTime(string value)
    {
        PlayerPrefs.SetString("lastVideoDateTime", value);
    }
	
	/// <summary>
	/// Reads 0 when the key has never been written.
	/// </summary>
	public static int loadVideoPlayTimes()
    {
        return PlayerPrefs.GetInt("videoPlayTimes");
    }

    public static void saveVideoPlayTimes(int value)
    {
        PlayerPrefs.SetInt("videoPlayTimes", value);
    }

    /// <summary>
    /// Reads the same key that saveLastFreeHeartDateTime writes, in the MM-dd-yy HH:mm:ss layout.
    /// </summary>
    public static string loadLastFreeHeartDateTime()
    {
        return PlayerPrefs.GetString("lastFreeHeartDateTime1");
    }

    /// <summary>
    /// Stores the current local time minus secondsAgo, so a caller can back-date the stamp.
    /// Example: at 10:00:00 with secondsAgo 60 it stores 09:59:00 on today's date, while the
    /// default 0 stores now.
    /// </summary>
    public static void saveLastFreeHeartDateTime(long secondsAgo = 0)
    {
        string dateFormat = "MM-dd-yy HH:mm:ss"; 
        // The invariant culture keeps the text layout fixed whatever the device locale, so
        // ParseExact in secondsFromLastFreeEnergy can read it back.
        string now = DateTime.Now.AddSeconds(-secondsAgo).ToString(dateFormat, CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("lastFreeHeartDateTime1", now);
    }

    public static int loadHeart()
    {
        return PlayerPrefs.GetInt("heart");
    }

    public static void saveHeart(int value)
    {
        PlayerPrefs.SetInt("heart", value);
    }

    /// <summary>
    /// Returns whole seconds elapsed since the stored free-heart stamp. A missing stamp is first
    /// created as now, which gives about 0. Any exception, such as text that does not match the
    /// format, resets the stamp to now and returns 0.
    /// </summary>
    public static long secondsFromLastFreeEnergy()
    {
        try
        {
            string dateFormat = "MM-dd-yy HH:mm:ss";
            string stringEnd = loadLastFreeHeartDateTime();
            if (stringEnd.Equals(string.Empty))
            {
                saveLastFreeHeartDateTime();
                stringEnd = loadLastFreeHeartDateTime();
            }
            DateTime end = DateTime.ParseExact(stringEnd, dateFormat, System.Globalization.CultureInfo.InvariantCulture);        
            // Now is formatted and parsed back so it loses its sub-second part and has the same
            // one-second precision as the stored stamp.
            string stringStart = System.DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture);
            DateTime start = DateTime.ParseExact(stringStart, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
            
            // A tick is 100 ns, so dividing by 10000 gives milliseconds and then by 1000 gives
            // whole seconds. Math.Abs makes a stamp later than now count as positive too. Example:
            // stamp 09:59:00 and now 10:00:00.7, truncated to 10:00:00, give 60000 ms and so 60.
            return Math.Abs((start.Ticks / 10000 - end.Ticks / 10000) / 1000);
        }
        catch (Exception)
        {
            saveLastFreeHeartDateTime();
            return 0;
        }
    }

    /// <summary>
    /// A missing key reads as 0, so a caller can tell a first run apart until a non-zero value is
    /// saved.
    /// </summary>
    public static int loadZeroIfFirstTime()
    {
        return PlayerPrefs.GetInt("zeroIfFirstTime");
    }

    public static void saveZeroIfFirstTime(int value)
    {
        PlayerPrefs.SetInt("zeroIfFirstTime", value);
    }

    public static string loadBundleVersion()
    {
        return PlayerPrefs.GetString("bundleVersion");
    }

    public static void saveBundleVersion(string value)
    {
        PlayerPrefs.SetString("bundleVersion", value);
    }

    public static string loadLastFreeCoinDateTime()
    {
        return PlayerPrefs.GetString("lastFreeCoinDateTime");
    }

    public static void saveLastFreeCoinDateTime(string value)
    {
        PlayerPrefs.SetString("lastFreeCoinDateTime", value);
    }

    public static int loadCoin()
    {
        return PlayerPrefs.GetInt("coin");
    }

    public static void saveCoin(int value)
    {
        PlayerPrefs.SetInt("coin", value);
    }

    /// <summary>
    /// The stored 0, which is also what a missing key returns, becomes 1 so the first category is
    /// chosen on first run. Any other stored value, negative ones included, passes through
    /// unchanged.
    /// </summary>
    public static int loadCategoryToPlay()
    {

        int value = PlayerPrefs.GetInt("categoryToPlay");

        if (value == 0)
        {
            return 1;
        }
        else
            return value;
    }

    public static void saveCategoryToPlay(int value)
    {
        PlayerPrefs.SetInt("categoryToPlay", value);
    }

    /// <summary>
    /// Same 0-to-1 rule as loadCategoryToPlay, for the stage.
    /// </summary>
    public static int loadStageToPlay()
    {

        int value = PlayerPrefs.GetInt("stageToPlay");

        if (value == 0)
        {
            return 1;
        }
        else
            return value;
    }

    public static void saveStageToPlay(int value)
    {
        PlayerPrefs.SetInt("stageToPlay", value);
    }

    /// <summary>
    /// Same 0-to-1 rule as loadCategoryToPlay, for the level.
    /// </summary>
    public static int loadLevelToPlay()
    {

        int value = PlayerPrefs.GetInt("levelToPlay");

        if (value == 0)
        {
            return 1;
        }
        else
            return value;
    }

    public static void saveLevelToPlay(int value)
    {
        PlayerPrefs.SetInt("levelToPlay", value);
    }

    public static string loadLanguage()
    {
        return PlayerPrefs.GetString("userLanguage");
    }

    public static void saveLanguage(string value)
    {
        PlayerPrefs.SetString("userLanguage", value);
    }

    public static int loadShowHintSetting()
    {
        return PlayerPrefs.GetInt("showHint");
    }

    public static void saveShowHintSetting(int value)
    {
        PlayerPrefs.SetInt("showHint", value);
    }

    public static int loadSoundVolume()
    {
        return PlayerPrefs.GetInt("soundVolume");
    }

    public static void saveSoundVolume(int value)
    {
        PlayerPrefs.SetInt("soundVolume", value);
    }

    /// <summary>
    /// MyScreensLoader advances this counter on every fade-in and resets it to 1 when it shows an
    /// interstitial.
    /// </summary>
    public static int loadCountForInterstitial()
    {
        return PlayerPrefs.GetInt("countForInterstitial");
    }

    public static void saveCountForInterstitial(int value)
    {
        PlayerPrefs.SetInt("countForInterstitial", value);
    }

    public static int loadAdFree()
    {
        return PlayerPrefs.GetInt("adFree");
    }

    public static void saveAdFree(int value)
    {
        PlayerPrefs.SetInt("adFree", value);
    }

    public static int loadIfSharedAppUsingFacebook()
    {
        return PlayerPrefs.GetInt("ifSharedAppUsingFacebook");
    }

    public static void saveIfSharedAppUsingFacebook(int value)
    {
        PlayerPrefs.SetInt("ifSharedAppUsingFacebook", value);
    }

    public static int loadIfLikedUsUsingFacebook()
    {
        return PlayerPrefs.GetInt("ifLikedUsUsingFacebook");
    }

    public static void saveIfLikedUsUsingFacebook(int value)
    {
        PlayerPrefs.SetInt("ifLikedUsUsingFacebook", value);
    }

    public static int loadIfRateApp()
    {
        return PlayerPrefs.GetInt("rateApp");
    }

    public static void saveIfRateApp(int value)
    {
        PlayerPrefs.SetInt("rateApp", value);
    }
}
