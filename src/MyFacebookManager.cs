/*
 * Shares the game on Facebook in two ways: a feed post that grants coins once, and a screenshot
 * uploaded to the player's photos. Each public entry point checks the SDK's state and resumes at
 * the right stage: initialize, then log in, then act. Each stage hands the next one to the SDK as
 * its callback. The feed path saves a shared flag in player prefs and disables the share button,
 * and Start reads that flag back on later launches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using System;

public class MyFacebookManager : MonoBehaviour {
    public UILabel TopBarCoinLabel;
    public UIButton FacebookAppShareButton;

    private void Start()
    {
        // A share already rewarded on an earlier start keeps its button disabled.
        FacebookAppShareButton.isEnabled = MyPlayerPrefsManager.loadIfSharedAppUsingFacebook() == 0;
    }

	/// <summary>
	/// Entry point for the rewarded share. On a first tap, Init, Login and Feed can run in a chain
	/// through their callbacks, so one tap may end in a post.
	/// </summary>
	public void FacebookAppShareForCoins()
    {
        Debug.Log("Facebook. FacebookAppShareForCoins");
        if (!FB.IsInitialized)
        {
            Debug.Log("Facebook. if (!FB.IsInitialized)");
            FacebookInitialize();
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Facebook. if (!FB.IsLoggedIn)");
            FacebookLogin();
        }
        else
        {
            Debug.Log("Facebook. if (is Initialized and Logged)");
            FacebookFeed();
        }
    }

    /// <summary>
    /// Uses the same staged chain as the coin share, but ends in TakeScreenshot and grants nothing.
    /// </summary>
    public void FacebookAppShareScreenshot()
    {
        Debug.Log("Facebook. FacebookAppShareForCoins");
        if (!FB.IsInitialized)
        {
            Debug.Log("Facebook. if (!FB.IsInitialized)");
            FacebookInitializeForShareScreenShot();
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Facebook. if (!FB.IsLoggedIn)");
            FacebookLoginForShareScreenShot();
        }
        else
        {
            Debug.Log("Facebook. if (is Initialized and Logged)");
            StartCoroutine(TakeScreenshot());
        }
    }

    private void FacebookInitializeForShareScreenShot()
    {
        Debug.Log("Facebook. FacebookInitialize()");
        // Init continues to login, and login's callback takes the screenshot once logged in.
        FB.Init(FacebookLoginForShareScreenShot, OnHideUnity);
    }

    private void FacebookLoginForShareScreenShot()
    {
        Debug.Log("Facebook. FacebookLogin()");
        // Passes the FBResult overload of FacebookTakeScreenshot as the callback; it rechecks
        // IsLoggedIn, so a login that leaves the player logged out stops here.
        FB.Login("email", FacebookTakeScreenshot);
    }

    private void FacebookInitialize()
    {
        Debug.Log("Facebook. FacebookInitialize()");
        // OnHideUnity is passed as the hide callback and only logs the shown state.
        FB.Init(FacebookLogin, OnHideUnity);
    }

    private void FacebookLogin()
    {
        Debug.Log("Facebook. FacebookLogin()");
        // FacebookFeed here binds to the FBResult overload, which posts only if the login left the
        // player logged in.
        FB.Login("email", FacebookFeed);
    }

    private void FacebookFeed()
    {
        Debug.Log("Facebook. FacebookFeed()");
        // Only the link, name, caption and description are filled; the other string fields are
        // empty and properties is null.
        FB.Feed(
            toId: String.Empty,
            link: MyGameConstants.APP_WEB_URL,
            linkName: Localization.Get("AppName"),
            linkCaption: MyGameConstants.COMPANY_URL,
            linkDescription: Localization.Get("AppDescription"),
            picture: String.Empty,
            mediaSource: String.Empty,
            actionName: String.Empty,
            actionLink: String.Empty,
            reference: String.Empty,
            properties: null,
            callback: GiveCoinsForFacebookAppShare
            );

        // Coins are added as soon as the feed dialog is requested, not in its callback. For
        // example, 400 coins become 400 + 250 = 650; the total is saved and also shown on the
        // label if it exists and is enabled.
        int oldCoins = MyPlayerPrefsManager.loadCoin();
        MyPlayerPrefsManager.saveCoin(oldCoins + MyGameConstants.COIN_FACEBOOK_APP_SHARE);
        if (TopBarCoinLabel != null && TopBarCoinLabel.enabled)
        {
            TopBarCoinLabel.text = (oldCoins + MyGameConstants.COIN_FACEBOOK_APP_SHARE).ToString();
        }
        // Start compares this flag against 0, so a saved 1 keeps the button off on later runs.
        MyPlayerPrefsManager.saveIfSharedAppUsingFacebook(1);
        FacebookAppShareButton.isEnabled = false;
    }

    /// <summary>
    /// Overload with the FB.Login callback signature, so a login that succeeds continues to the feed.
    /// </summary>
    private void FacebookFeed(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            FacebookFeed();
        }
    }

    private void GiveCoinsForFacebookAppShare(FBResult response)
    {
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Facebook. OnHideUnity(bool isGameShown) isGameShown=" + isGameShown);
    }

    private void FacebookTakeScreenshot(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            StartCoroutine(TakeScreenshot());
        }
    }

    private void FacebookTakeScreenshot()
    {
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        // Waits for the end of the frame so that ReadPixels copies a fully rendered frame.
        yield return new WaitForEndOfFrame();
        
        var width = Screen.width;
        var height = Screen.height;
        // The texture is the size of the whole screen, so the read rect covers every pixel.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        // The PNG bytes are kept after the texture is destroyed, which frees the texture at once.
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);

        
        var wwwForm = new WWWForm();
        // The image field carries the PNG under a fixed file name, and the message joins the
        // localized description with the store link.
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", Localization.Get("AppDescription") + " " + MyGameConstants.APP_WEB_URL);

        // Posts to the logged-in user's photos; the result is only logged.
        FB.API("me/photos", HttpMethod.POST, TakeScreenshotCallback, wwwForm);
    }

    void TakeScreenshotCallback(FBResult result)
    {
        Debug.Log(result);
    }
}
