/*
 * Runs a one-screen-at-a-time UI: it tracks the current screen and at most one open dialog, swaps
 * them with NGUI fade and pop-up tweens, and turns the Escape key into a back step.
 * OpenSpecificScreen and OpenDialogBox open things. GoBack closes the open dialog first; otherwise
 * it steps from Play to Level to Stage to Category to Start, where it offers the exit dialog.
 * Hidden objects are switched off only when their fade ends, through DesactivateScreen. Every
 * fade-in advances a persisted counter that triggers interstitials, and a toast label shows for
 * three seconds through a restartable coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyScreensLoader : MonoBehaviour
{

    /// <summary>
    /// Screen and dialog objects are assigned in the inspector, and GetScreenGameObject maps
    /// MyScreensEnum values onto them.
    /// </summary>
    public GameObject SplashScreen;
    public GameObject StartScreen;
    public GameObject ChooseCategoryScreen;
    public GameObject ChooseStageScreen;
    public GameObject ChooseLevelScreen;
    public GameObject PlayScreen;

    public GameObject HeartShopDialogBox;
    public GameObject CoinShopDialogBox;
    public GameObject DailyFreeCoinDialogBox;
    public GameObject HintDialogBox;
    public GameObject MessageDialogBox;
    public GameObject EndLevelDialogBox;
    public GameObject EndStageDialogBox;
    public GameObject EndCategoryDialogBox;
    public GameObject EndGameDialogBox;
    public GameObject SelectLanguageDialogBox;
    public GameObject ExitDialogBox;
    /// <summary>
    /// ToastMessage and TopBar have no case in GetScreenGameObject, so they are driven directly
    /// through their fields.
    /// </summary>
    public GameObject ToastMessage;
    public GameObject TopBar;
    public GameObject InAppAdScreen;
    
    /// <summary>
    /// Receives ShowInterstitial once the fade-in counter reaches its threshold.
    /// </summary>
    public MyAdNetworkSelectManager AdNetworkSelectManager;

    /// <summary>
    /// The screen currently shown. OpenSpecificScreen and GoBack hide the object it maps to before
    /// showing the next one.
    /// </summary>
    private MyScreensEnum CurrentScreen;

    /// <summary>
    /// The dialog last opened by OpenDialogBox. GoBack sets it to Empty on close, and Update reads
    /// it to route Escape.
    /// </summary>
    private MyScreensEnum CurrentDialogBox;

    /// <summary>
    /// While this is true, GoBack ignores every request, from Escape or any other caller. It is
    /// cleared on enable and when the app resumes.
    /// </summary>
    public bool IsBusyCurrentScreenByScreen;
    /// <summary>
    /// Allows only one dialog at a time: OpenDialogBox returns early while this is true, and only
    /// GoBack clears it.
    /// </summary>
    private bool IsOpenDialogBox;

    /// <summary>
    /// Each enable starts with navigation unblocked and no dialog counted as open.
    /// </summary>
    void OnEnable()
    {
        this.IsBusyCurrentScreenByScreen = false;
        this.IsOpenDialogBox = false;
    }

    /// <summary>
    /// pause is false on resume. Clearing the busy flag there stops a flag set before the pause
    /// from blocking back navigation afterwards.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            this.IsBusyCurrentScreenByScreen = false;
        }
    }

    /// <summary>
    /// Hides the splash at once with no fade and leaves the top bar as it is. This differs from
    /// OpenSpecificScreen, which hides the bar explicitly for the start screen.
    /// </summary>
    public void StartInterface()
    {
        this.SplashScreen.SetActive(false);
        this.ShowScreenWithAnimation(this.StartScreen);
        this.CurrentScreen = MyScreensEnum.StartScreen;
    }


    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape. The four end-of-progress dialogs
        // treat it as their Next button instead of closing. Anything else, including no open
        // dialog, plays the click and goes back.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape");
            switch (this.CurrentDialogBox)
            {
                case MyScreensEnum.EndLevelDialogBox:
                    // The sound manager is looked up by object name on every press.
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    this.EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>().NextButtonOnClick(this.EndLevelDialogBox);
                    break;
                case MyScreensEnum.EndStageDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    this.EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>().NextButtonOnClick(this.EndStageDialogBox);
                    break;
                case MyScreensEnum.EndCategoryDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    this.EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>().NextButtonOnClick(this.EndCategoryDialogBox);
                    break;
                case MyScreensEnum.EndGameDialogBox:
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    this.EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>().NextButtonOnClick(this.EndGameDialogBox);
                    break;
                default:
                    Debug.Log("GoBack");
                    GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
                    this.GoBack();
                    break;
            }
          
        }
    }

    /// <summary>
    /// Called from GoBack on the start screen, and still subject to the one-dialog rule in
    /// OpenDialogBox.
    /// </summary>
    void OpenExitDialogBox()
    {
        this.OpenDialogBox(MyScreensEnum.ExitDialogBox);
    }

    /// <summary>
    /// The top bar is hidden for the splash, start and in-app ad screens and shown for all others.
    /// The current screen's object fades out while the selected one fades in, both over 0.3
    /// seconds.
    /// </summary>
    public void OpenSpecificScreen(MyScreensEnum SelectedScreen)
    {
        if (SelectedScreen == MyScreensEnum.SplashScreen ||
            SelectedScreen == MyScreensEnum.StartScreen ||
            SelectedScreen == MyScreensEnum.InAppAdScreen)
        {
            this.HideScreenWithAnimation(this.TopBar);
        }
        else
        {
            this.ShowScreenWithAnimation(this.TopBar);
        }

        this.HideScreenWithAnimation(this.GetScreenGameObject(this.CurrentScreen));
        this.ShowScreenWithAnimation(this.GetScreenGameObject(SelectedScreen));
        this.CurrentScreen = SelectedScreen;
    }

    /// <summary>
    /// Switches off every screen, dialog, toast and the top bar at once, with no tweens, then fades
    /// the start screen in. SplashScreen and InAppAdScreen are not touched here.
    /// </summary>
    public void CloseAllScreensAndOpenStartScreen()
    {
        this.StartScreen.SetActive(false);
        this.ChooseCategoryScreen.SetActive(false);
        this.ChooseStageScreen.SetActive(false);
        this.ChooseLevelScreen.SetActive(false);
        this.PlayScreen.SetActive(false);
        this.HeartShopDialogBox.SetActive(false);
        this.CoinShopDialogBox.SetActive(false);
        this.DailyFreeCoinDialogBox.SetActive(false);
        this.HintDialogBox.SetActive(false);
        this.MessageDialogBox.SetActive(false);
        this.EndLevelDialogBox.SetActive(false);
        this.EndStageDialogBox.SetActive(false);
        this.EndCategoryDialogBox.SetActive(false);
        this.EndGameDialogBox.SetActive(false);
        this.SelectLanguageDialogBox.SetActive(false);
        this.ExitDialogBox.SetActive(false);
        this.ToastMessage.SetActive(false);
        this.TopBar.SetActive(false);

        this.OpenSpecificScreen(MyScreensEnum.StartScreen);
    }

    /// <summary>
    /// While another dialog is open this does nothing, so a second request is dropped rather than
    /// queued. Each listed dialog pops in and becomes the one GoBack and Escape act on. A value
    /// with no case, such as a screen, leaves all state unchanged.
    /// </summary>
    public void OpenDialogBox(MyScreensEnum SelectedDialogBox)
    {
        if (this.IsOpenDialogBox)
        {
            return;
        }

        switch (SelectedDialogBox)
        {
            case MyScreensEnum.CoinShopDialogBox:
                this.ShowScreenWithPopupAnimation(this.CoinShopDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;
            case MyScreensEnum.HeartShopDialogBox:
                this.ShowScreenWithPopupAnimation(this.HeartShopDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;
            case MyScreensEnum.HintDialogBox:
                this.ShowScreenWithPopupAnimation(this.HintDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;
            case MyScreensEnum.MessageDialogBox:
                this.ShowScreenWithPopupAnimation(this.MessageDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;
            case MyScreensEnum.DailyFreeCoinDialogBox:
                this.ShowScreenWithPopupAnimation(this.DailyFreeCoinDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndLevelDialogBox:
                this.ShowScreenWithPopupAnimation(this.EndLevelDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndStageDialogBox:
                this.ShowScreenWithPopupAnimation(this.EndStageDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndCategoryDialogBox:
                this.ShowScreenWithPopupAnimation(this.EndCategoryDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.EndGameDialogBox:
                this.ShowScreenWithPopupAnimation(this.EndGameDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.SelectLanguageDialogBox:
                this.ShowScreenWithPopupAnimation(this.SelectLanguageDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

            case MyScreensEnum.ExitDialogBox:
                this.ShowScreenWithPopupAnimation(this.ExitDialogBox);
                this.IsOpenDialogBox = true;
                this.CurrentDialogBox = SelectedDialogBox;
                break;

        }
    }

    /// <summary>
    /// The order of checks matters. The busy flag blocks everything; then an open dialog is closed
    /// before any screen changes, so one back press either closes a dialog or moves between
    /// screens, never both.
    /// </summary>
    public void GoBack()
    {
        if (this.IsBusyCurrentScreenByScreen)
        {
            return;
        }

        if (this.IsOpenDialogBox)
        {
            this.HideScreenWithPopupAnimation(this.GetScreenGameObject(this.CurrentDialogBox));
            this.IsOpenDialogBox = false;
            this.CurrentDialogBox = MyScreensEnum.Empty;
        }
        else
        {
            // Each screen returns to its parent, and the start screen asks to exit instead of
            // leaving. Any other current value, such as the splash screen, resets everything to
            // the start screen.
            switch (this.CurrentScreen)
            {
                case MyScreensEnum.StartScreen:
                    this.OpenExitDialogBox();
                    break;
                case MyScreensEnum.ChooseCategoryScreen:
                    this.HideScreenWithAnimation(this.ChooseCategoryScreen);
                    // The start screen has no top bar, matching OpenSpecificScreen, so the bar is
                    // hidden here by hand.
                    this.HideScreenWithAnimation(this.TopBar);
                    this.ShowScreenWithAnimation(this.StartScreen);
                    this.CurrentScreen = MyScreensEnum.StartScreen;
                    break;
                case MyScreensEnum.ChooseStageScreen:
                    this.HideScreenWithAnimation(this.ChooseStageScreen);
                    this.ShowScreenWithAnimation(this.ChooseCategoryScreen);
                    this.CurrentScreen = MyScreensEnum.ChooseCategoryScreen;
                    break;
                case MyScreensEnum.ChooseLevelScreen:
                    this.HideScreenWithAnimation(this.ChooseLevelScreen);
                    this.ShowScreenWithAnimation(this.ChooseStageScreen);
                    this.CurrentScreen = MyScreensEnum.ChooseStageScreen;
                    break;
                case MyScreensEnum.PlayScreen:
                    this.HideScreenWithAnimation(this.PlayScreen);
                    this.ShowScreenWithAnimation(this.ChooseLevelScreen);
                    this.CurrentScreen = MyScreensEnum.ChooseLevelScreen;
                    break;
                case MyScreensEnum.InAppAdScreen:
                    // The in-app ad screen already has no top bar, so only the two screens swap.
                    this.HideScreenWithAnimation(this.InAppAdScreen);
                    this.ShowScreenWithAnimation(this.StartScreen);
                    this.CurrentScreen = MyScreensEnum.StartScreen;
                    break;
                default:
                    this.CloseAllScreensAndOpenStartScreen();
                    break;
            }
        }
    }

    /// <summary>
    /// Returns null for any value without a case, such as Empty. Callers that pass the result to
    /// the show or hide helpers therefore need a mapped value.
    /// </summary>
    GameObject GetScreenGameObject(MyScreensEnum ScreenEnum)
    {
        switch (ScreenEnum)
        {
            case MyScreensEnum.SplashScreen:
                return this.SplashScreen;
            case MyScreensEnum.StartScreen:
                return this.StartScreen;
            case MyScreensEnum.ChooseCategoryScreen:
                return this.ChooseCategoryScreen;
            case MyScreensEnum.ChooseStageScreen:
                return this.ChooseStageScreen;
            case MyScreensEnum.ChooseLevelScreen:
                return this.ChooseLevelScreen;
            case MyScreensEnum.PlayScreen:
                return this.PlayScreen;
            case MyScreensEnum.CoinShopDialogBox:
                return this.CoinShopDialogBox;
            case MyScreensEnum.HeartShopDialogBox:
                return this.HeartShopDialogBox;
            case MyScreensEnum.HintDialogBox:
                return this.HintDialogBox;
            case MyScreensEnum.MessageDialogBox:
                return this.MessageDialogBox;
            case MyScreensEnum.DailyFreeCoinDialogBox:
                return this.DailyFreeCoinDialogBox;
            case MyScreensEnum.EndLevelDialogBox:
                return this.EndLevelDialogBox;
            case MyScreensEnum.EndStageDialogBox:
                return this.EndStageDialogBox;
            case MyScreensEnum.EndCategoryDialogBox:
                return this.EndCategoryDialogBox;
            case MyScreensEnum.EndGameDialogBox:
                return this.EndGameDialogBox;
            case MyScreensEnum.SelectLanguageDialogBox:
                return this.SelectLanguageDialogBox;
            case MyScreensEnum.ExitDialogBox:
                return this.ExitDialogBox;
            case MyScreensEnum.InAppAdScreen:
                return this.InAppAdScreen;
            default:
                return null;
        }
    }

    /// <summary>
    /// Activates the object, snaps its alpha to 0 with a zero-length tween, then fades it to 1 over
    /// 0.3 seconds.
    /// </summary>
    void ShowScreenWithAnimation(GameObject screen)
    {
        screen.SetActive(true);

        TweenAlpha tempAnimation = TweenAlpha.Begin(screen, 0f, 0f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.Play(true);
        tempAnimation = TweenAlpha.Begin(screen, 0.3f, 1f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.Play(true);


        // Each call, top bar included, advances a persisted count; at the threshold an
        // interstitial is shown and the count restarts at 1. With a threshold of 5, a fresh
        // install stores 1 to 5 on the first five calls and shows the ad on the sixth. After that
        // every fifth call shows one. OpenSpecificScreen counts twice when it also shows the top
        // bar, while dialogs never count.
        int interstitialCounter = MyPlayerPrefsManager.loadCountForInterstitial();
        if (interstitialCounter >= MyGameConstants.ADMOB_NUMBER_SCREENS_FOR_INTERSTITIAL)
        {
            this.AdNetworkSelectManager.ShowInterstitial();
            MyPlayerPrefsManager.saveCountForInterstitial(1);
        }
        else
        {
            MyPlayerPrefsManager.saveCountForInterstitial(interstitialCounter + 1);
        }



    }

    /// <summary>
    /// Frees memory before the fade starts, then fades the screen to alpha 0 over 0.3 seconds.
    /// DesactivateScreen switches the object off when the tween ends.
    /// </summary>
    void HideScreenWithAnimation(GameObject screen)
    {
        
        System.GC.Collect();  //Frees memory caused by newly unreferenced objects.
        Resources.UnloadUnusedAssets(); //Frees memory caused by unused asset
        
        //Frees Memory caused by the textures of the screen being hidden, not by those still shown
        UITexture[] allObjects = screen.GetComponentsInChildren<UITexture>();
        foreach (UITexture objectToWork in allObjects)
        {
            // Textures go at the start of the hide, so they vanish while the screen is still
            // fading. GetComponentsInChildren skips inactive children by default, so only textures
            // under active children are found.
            Object.Destroy(objectToWork.mainTexture);
        }

        TweenAlpha tempAnimation = TweenAlpha.Begin(screen, 0.3f, 0f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.eventReceiver = this.gameObject;
        // NGUI resolves the finish callback by method name on eventReceiver, so DesactivateScreen
        // must keep exactly this name.
        tempAnimation.callWhenFinished = "DesactivateScreen";
        tempAnimation.Play(true);
    }

    /// <summary>
    /// Makes the dialog fully opaque at once, because the hide path leaves it at alpha 0, then
    /// scales it from zero to full size over 0.3 seconds with a bounce.
    /// </summary>
    void ShowScreenWithPopupAnimation(GameObject screen)
    {
        screen.SetActive(true);

        TweenAlpha tempAnimation = TweenAlpha.Begin(screen, 0f, 1f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.Play(true);

        TweenScale scaleAnimation = TweenScale.Begin(screen, 0.3f, new Vector3(1f, 1f, 1f));
        scaleAnimation.from = new Vector3(0f, 0f, 0f);
        scaleAnimation.method = UITweener.Method.BounceIn;
        scaleAnimation.Play(true);

        screen.SetActive(true);
    }

    /// <summary>
    /// Fades only the alpha, over 0.2 seconds, and leaves the scale as it is; the next show
    /// restarts the scale from zero.
    /// </summary>
    void HideScreenWithPopupAnimation(GameObject screen)
    {
        TweenAlpha tempAnimation = TweenAlpha.Begin(screen, 0.2f, 0f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.eventReceiver = this.gameObject;
        tempAnimation.callWhenFinished = "DesactivateScreen";
        tempAnimation.Play(true);
    }

    /// <summary>
    /// NGUI calls this when a hide tween finishes. It switches off the tweened object, not this
    /// manager.
    /// </summary>
    void DesactivateScreen(UITweener tw)
    {
        tw.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handle to the running toast coroutine, kept so a newer message can stop it.
    /// </summary>
    private Coroutine toastAnimation;

    public void OpenToastMessage(string message)
    {
        this.ToastMessage.SetActive(true);
        // The text goes into the first UILabel found under the toast object.
        this.ToastMessage.GetComponentInChildren<UILabel>().text = message;
        // A newer message restarts the three seconds, so the earlier fade-out cannot hide it.
        if (this.toastAnimation != null)
        {
            this.StopCoroutine(this.toastAnimation);
        }
        this.toastAnimation = this.StartCoroutine(this.AnimateToastMessage());
    }

    /// <summary>
    /// Fades the toast in over 0.5 seconds and holds it for 3 seconds of scaled game time. It then
    /// fades it out over 0.5 seconds, and DesactivateToastMessage switches it off at the end.
    /// </summary>
    IEnumerator AnimateToastMessage()
    {
        TweenAlpha tempAnimation = TweenAlpha.Begin(this.ToastMessage, 0f, 0f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.Play(true);

        tempAnimation = TweenAlpha.Begin(this.ToastMessage, 0.5f, 1f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.Play(true);

        yield return new WaitForSeconds(3);

        tempAnimation = TweenAlpha.Begin(this.ToastMessage, 0.5f, 0f);
        tempAnimation.style = UITweener.Style.Once;
        tempAnimation.eventReceiver = this.gameObject;
        tempAnimation.callWhenFinished = "DesactivateToastMessage";
        tempAnimation.Play(true);

        
    }
    /// <summary>
    /// Does for the toast's fade-out what DesactivateScreen does for screens, and is likewise found
    /// by its method name.
    /// </summary>
    void DesactivateToastMessage(UITweener tw)
    {
        tw.gameObject.SetActive(false);
    }
}
