/*
 * Drives the play screen of a letter-guessing game: it loads the question for the stored category,
 * stage and level, builds one answer slot per answer character across numbered answer tables, and
 * reveals the matching slots when the player taps a letter option. Each wrong letter raises the
 * error count, which removes balloons and changes the kid pose; at ten errors the level is lost, a
 * heart is spent and the angel appears, and tapping it restarts the question if hearts remain.
 * Hearts regenerate through a once-per-second InvokeRepeating countdown seeded from the stored
 * time since the last free heart. Paid hints reveal a letter, remove an option that is not in the
 * answer, or solve the level, and solving leads through chained end-of-level, stage, category and
 * game dialogs. The clickDisabled flag gates option and hint input while a question loads and
 * after a loss.
 */
using UnityEngine;
using System.Collections;
using System;

public class MyPlayScreenManager : MonoBehaviour {

	/// <summary>
	/// Size of the option grid; resetOptionsAndApplyStoredStates scales slots at or beyond the
	/// question's optionsLength to zero, so a question may use fewer than 26 options but not more.
	/// </summary>
	private const int NumberOfOptions = 26;
	
	/// <summary>
	/// verifyIfDeadman indexes balloons 0 to 9 directly, so all ten entries must be assigned.
	/// </summary>
	public GameObject[] Balloon = new GameObject[10];
	
	/// <summary>
	/// Poses 0 to 6, chosen by verifyIfDeadman from the error count.
	/// </summary>
	public GameObject[] Kid = new GameObject[7];
	
	public UILabel CoinLabel, CategoryLabel, LevelLabel;
	
	public GameObject HintsButton, SolveHintButton, ShowLetterHintButton, RemoveLetterHintButton;
	
	public UILabel HeartTimeLabel, HeartCountLabel;
	public GameObject HeartButton;
	
	public UILabel Question;
	public GameObject KidFrame, KidDown, KidInitial;
	public GameObject Angel, AngelDown, AngelUp;
	public GameObject KidText, AngelText;
	public GameObject HeartInitial, HeartDestination, Heart;
	
	/// <summary>
	/// OptionButtons[i] is paired with OptionBacks[i]: the button is snapped onto its back's
	/// transform and both are renamed with index-based ids for each question.
	/// </summary>
	public GameObject[] OptionButtons = new GameObject[NumberOfOptions];
	public GameObject[] OptionBacks = new GameObject[NumberOfOptions];
	
	public GameObject HintDialogBox;
	public GameObject MessageDialogBox, 
				EndLevelDialogBox, EndStageDialogBox, EndCategoryDialogBox, EndGameDialogBox;

	/// <summary>
	/// Prefabs cloned once per answer character by createAnswerFrame, a button and a back for each
	/// position.
	/// </summary>
	public GameObject btn_answer_back, btn_answer_button;
	
	/// <summary>
	/// pathAnswer and pathAnswerBack are prefixes: createAnswerFrame appends the table number, so
	/// pathAnswer plus "1" is the same path as pathAnswer1.
	/// </summary>
	private string pathAnswer = "/UI Root/Camera/PlayScreen/Answer/TableAnswer";
	private string pathAnswer1 = "/UI Root/Camera/PlayScreen/Answer/TableAnswer1";
	private string pathAnswer2 = "/UI Root/Camera/PlayScreen/Answer/TableAnswer2";
	private string pathAnswer3 = "/UI Root/Camera/PlayScreen/Answer/TableAnswer3";
	
	private string pathAnswerBack = "/UI Root/Camera/PlayScreen/Answer/TableAnswerBack";
	private string pathAnswerBack1 = "/UI Root/Camera/PlayScreen/Answer/TableAnswerBack1";
	private string pathAnswerBack2 = "/UI Root/Camera/PlayScreen/Answer/TableAnswerBack2";
	private string pathAnswerBack3 = "/UI Root/Camera/PlayScreen/Answer/TableAnswerBack3";
	
	/// <summary>
	/// Both grids are repositioned after the option slots are rescaled so the layout reflows.
	/// </summary>
	private string pathOptions = "/UI Root/Camera/PlayScreen/BottomBar/Options/GridOptions";
	private string pathOptionsBack = "/UI Root/Camera/PlayScreen/BottomBar/Options/GridOptionsBack";

	public MyQuestionManager QuestionManager;
	
	/// <summary>
	/// Maximum slots per answer table; a longer word is split across tables.
	/// </summary>
	private static int numberOfLetterPerLine = 12;
	/// <summary>
	/// Divided by three when popping options, giving 0.05 s per popup.
	/// </summary>
	private float moveSpeed = 0.15f;
	private float plusAlfaWaitTime = 0.02f;
	/// <summary>
	/// Blocks option taps and the three hint buttons; set true while a question loads and after a
	/// lost level, and restored by the options coroutine.
	/// </summary>
	private bool clickDisabled = false;
	/// <summary>
	/// Stops a second angel tap from starting another restart while StartQuestionAnimation is still
	/// running.
	/// </summary>
	private bool angelClickDisabled = false;
	
	/// <summary>
	/// Seconds left until the next free heart; HeartTimeCount lowers it once per tick.
	/// </summary>
	private int heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS;
	
	/// <summary>
	/// Calls HeartTimeCount at once and then every second. SetTimer cancels earlier invokes before
	/// calling this, since each InvokeRepeating adds another repeat.
	/// </summary>
	public void restartTimerTask() {
		InvokeRepeating("HeartTimeCount", 0, 1);
	}
	
	/// <summary>
	/// Shows the remaining time first and then counts down; when the count has reached zero it
	/// grants a heart, stores a new reference time and starts a full interval again.
	/// </summary>
	public void HeartTimeCount() {
		// Example: 125 seconds left gives 2 minutes and 5 seconds, shown as "[2:05]".
		int seconds = heartTimeCountVar % 60;
		int minutes = heartTimeCountVar / 60;
		HeartTimeLabel.text = string.Format("[{0:0}:{1:00}]",
			minutes, seconds);
		
		if (heartTimeCountVar <= 0) {
			int hearts = MyPlayerPrefsManager.loadHeart();
			hearts = hearts + 1;
			MyPlayerPrefsManager.saveHeart(hearts);
			// Resets the reference time that SetTimer measures elapsed seconds from, so this heart
			// starts a fresh interval.
			MyPlayerPrefsManager.saveLastFreeHeartDateTime();
			heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS;
			if (hearts >= MyGameConstants.MAX_HEART) {
				// if max hearts, stop timer
				CancelInvoke();
			}
			// Once the count is full, RefreshHeartLabel replaces the countdown text with
			// MAX_HEART_TEXT.
			RefreshHeartLabel();
		} else {
			heartTimeCountVar = heartTimeCountVar - 1;
		}
	}
	
	/// <summary>
	/// Shows the stored heart count; only when it is at or above MAX_HEART is the time label
	/// overwritten, otherwise the timer keeps writing it.
	/// </summary>
	private void RefreshHeartLabel() {
		int count = MyPlayerPrefsManager.loadHeart();
		HeartCountLabel.text = count.ToString();
		if (count >= MyGameConstants.MAX_HEART) {
			HeartTimeLabel.text = MyGameConstants.MAX_HEART_TEXT;
		}
	}
	
	/// <summary>
	/// CancelInvoke with no arguments stops every Invoke on this component, which in this class is
	/// only the heart countdown.
	/// </summary>
	public void StopTimerAndSetMaxText() {
		CancelInvoke();
		HeartCountLabel.text = MyPlayerPrefsManager.loadHeart().ToString();
		HeartTimeLabel.text = MyGameConstants.MAX_HEART_TEXT;
	}
	
	/// <summary>
	/// Turns the seconds since the last free heart into whole hearts, caps the total at MAX_HEART,
	/// keeps the leftover seconds and starts the countdown from what remains. Example with a 300 s
	/// recharge and 700 s elapsed: two hearts are added, 100 s are kept, and the countdown starts
	/// at 200.
	/// </summary>
	public void SetTimer() {
		
		// Calculate hearts regenerated and timer value
		long seconds = MyPlayerPrefsManager.secondsFromLastFreeEnergy();
		
		int heartsToAdd = 0;
		try {
			// Integer division drops the partial interval; any exception here, such as a zero
			// recharge time, falls back to five hearts.
			heartsToAdd = (int) (seconds/MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS);
		} catch (Exception) {
			heartsToAdd = 5;
		}
		
		int numHearts = MyPlayerPrefsManager.loadHeart();
		if (heartsToAdd >= 1) {
			// A count already above MAX_HEART is left as it is rather than lowered; with a maximum
			// of 5 and 7 stored hearts, 7 is saved back.
			if (numHearts <= MyGameConstants.MAX_HEART) {					
				int total = heartsToAdd + numHearts;	
				// Example: 3 stored plus 4 regenerated makes 7, which is at least 5, so the count
				// becomes 5.
				if (total >= MyGameConstants.MAX_HEART) {
					// if max hearts, do not regenerate 
					numHearts = MyGameConstants.MAX_HEART;
				} else {
					numHearts += heartsToAdd;
				}
			}
			MyPlayerPrefsManager.saveHeart(numHearts);
			// Keeps the part of an interval already waited for the next heart.
			MyPlayerPrefsManager.saveLastFreeHeartDateTime(seconds % MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS);
			// Reads the elapsed time again so the countdown below is measured from the reference
			// time just saved.
			seconds = MyPlayerPrefsManager.secondsFromLastFreeEnergy();
		} 
		// At or above the maximum no countdown is started and the label keeps whatever
		// RefreshHeartLabel wrote.
		if (numHearts < MyGameConstants.MAX_HEART) {
			// Example: 300 s recharge and 100 s elapsed give 200 s on the countdown.
			heartTimeCountVar = MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS - (int) (seconds % MyGameConstants.HEART_RECHARGE_TIME_IN_SECONDS);
			CancelInvoke();
			restartTimerTask();
		}
	}
	
	/// <summary>
	/// Wires the NGUI click handlers once per component; the angel sprite and its text both lead to
	/// AngelOnClick.
	/// </summary>
	void Awake () {
		Debug.Log("MyPlayScreenManager Awake");
		UIEventListener.Get (HintsButton).onClick = HintsButtonOnClick;
		UIEventListener.Get (SolveHintButton).onClick = SolveHintButtonOnClick;
		UIEventListener.Get (ShowLetterHintButton).onClick = ShowLetterHintButtonOnClick;
		UIEventListener.Get (RemoveLetterHintButton).onClick = RemoveLetterHintButtonOnClick;
		
		UIEventListener.Get (Angel).onClick = AngelOnClick;
		UIEventListener.Get (AngelText).onClick = AngelOnClick;
		
		// All 26 buttons get the handler, including the ones scaled to zero for shorter questions.
		for (int i = 0; i < NumberOfOptions; i++) {
        	UIEventListener.Get (OptionButtons[i]).onClick = optionOnClick;
        }
		
		UIEventListener.Get (HeartButton).onClick = HeartButtonOnClick;
	}
	
	void HeartButtonOnClick(GameObject receivedObj)
    {
		// Opens the heart shop directly, with no check on the current heart count.
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        // Open heart shop
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HeartShopDialogBox);
    }
	
	/// <summary>
	/// Applies the saved hint visibility setting before the first frame, without animation.
	/// </summary>
	void Start ()
	{
		ShowOrHideHintButtons();
	}
   
    /// <summary>
    /// Runs every time the screen is shown: resets both input flags, brings hearts and the timer up
    /// to date, then either shows the angel with options locked when no hearts remain, or starts
    /// the question with the kid animation.
    /// </summary>
    void OnEnable ()
    {
		angelClickDisabled = false;
		clickDisabled = false;
		
		// SetTimer runs before RefreshHeartLabel so the label shows the count after regeneration.
		SetTimer();
		RefreshHeartLabel();
		RefreshCoinText();
		
		int heart = MyPlayerPrefsManager.loadHeart();
		
		if (heart <= 0) {
			DesactivateKid();
			// Passing true leaves clickDisabled true after the options pop in, so options stay
			// locked until the angel is tapped.
			StartQuestion(true);
			ShowAngel();
		} else {
			StartQuestion(false);
			ShowQuestionAnimation();
		}
	}
	
	/// <summary>
	/// Stops the countdown while hidden; the next OnEnable recomputes it from the stored time
	/// through SetTimer.
	/// </summary>
	void OnDisable ()
	{
		CancelInvoke();
	}

	/// <summary>
	/// Prepares the shared message dialog with the "NoHeart" text and a delegate that opens the
	/// heart shop.
	/// </summary>
	void ShowNoHeartDialogBox()
	{
		MyMessageDialogBoxManager messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
		messageDialogBoxManager.MessageText = Localization.Get("NoHeart");
		messageDialogBoxManager.dialogBoxDelegate = ShowHeartShop;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
	}
	
	void ShowHeartShop() {
		// Open heart shop
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HeartShopDialogBox);
	}
	
	/// <summary>
	/// Reads the level to play from player prefs, records it as last played, loads the question,
	/// shows its text (which also redraws balloons and kid), rebuilds the answer slots and finally
	/// starts the coroutine that resets the options.
	/// </summary>
	void StartQuestion(bool disableClick)
	{
		// Input stays off until resetOptionsAndApplyStoredStates finishes; its disableClick
		// argument decides the final state.
		clickDisabled = true;
		
		int category = MyPlayerPrefsManager.loadCategoryToPlay();
		int stage = MyPlayerPrefsManager.loadStageToPlay();
		int level = MyPlayerPrefsManager.loadLevelToPlay();
		
		RefreshCategoryText();
		RefreshLevelText();
		MyDatabaseManager.SaveLastPlayLevelToDB(category, stage, level);
		QuestionManager.loadQuestion(category, stage, level);
		showQuestion();
		// Old answer slots are removed before the new ones are added under the same tables; Unity
		// performs Destroy at the end of the frame, not immediately.
		destroyAnswerFrame();
		createAnswerFrame();
		
		StartCoroutine(resetOptionsAndApplyStoredStates(disableClick));
	}
	
	/// <summary>
	/// Option tap from the player; ignored while clickDisabled is set.
	/// </summary>
	void optionOnClick (GameObject receivedObj)
	{
		if (clickDisabled) {
			return;
		}
		
		optionsOnClick_start( receivedObj, false ); 
	}
	
	/// <summary>
	/// Marks the button as clicked and flags its optionSelection entry, recovering the index by
	/// subtracting PREFIX_OPTION_ID from the numeric id that resetOptionsAndApplyStoredStates gave
	/// it.
	/// </summary>
	void optionsOnClick_start (GameObject receivedObj, bool removeRemoveLetterHint) {
		MyOptionButton ob = receivedObj.GetComponentInChildren<MyOptionButton>();
		ob.clicked = true;
		QuestionManager.optionSelection[ int.Parse(ob.id) - MyGameConstants.PREFIX_OPTION_ID ] = true;
		verifyIfLetterInAnswer(ob.text, removeRemoveLetterHint);
	}
	
	/// <summary>
	/// Entry used by the remove-letter hint; the same path, but flagged so a letter missing from
	/// the answer is not counted as an error.
	/// </summary>
	void optionOnClickRemoveLetterHint( GameObject receivedObj ) {
		if (clickDisabled) {
			return;
		}
		
		optionsOnClick_start( receivedObj, true ); 
	}
	
	/// <summary>
	/// Reveals every answer position that holds the letter, so repeated letters all appear at once,
	/// by finding slots named PREFIX_ANSWER_ID plus the position and tweening each button onto its
	/// back. Then it plays a sound or counts an error, unless called from the remove hint, and
	/// checks whether the answer is complete.
	/// </summary>
	void verifyIfLetterInAnswer(string letter, bool removeRemoveLetterHint) {
		bool foundLetter = false;
		
		for (int i = 0; i < QuestionManager.answerLength; i++ ) {
			if ( QuestionManager.answerInString[i].ToString().Equals(letter)) {
				foundLetter = true;
				QuestionManager.answerSelection[i] = true;
				// Slot names come from createAnswerFrame, where spaces also get numbered slots, so
				// position i here matches answerInString[i].
				GameObject AnswerButton = GameObject.Find( (MyGameConstants.PREFIX_ANSWER_ID + i).ToString());
				GameObject AnswerBack = GameObject.Find( (MyGameConstants.PREFIX_ANSWER_BACK_ID + i).ToString());
				TweenTransform tt = TweenTransform.Begin(AnswerButton, 0.01f, AnswerButton.transform, AnswerBack.transform);
				tt.delay = 0.01f;
				tt.Play(true);
				
				AnswerButton.GetComponent<MyAnswerButton>().visible = true;
			}
		}
		
		// The remove hint only picks letters that are absent from the answer, so skipping this
		// block keeps it from costing a balloon.
		if (!removeRemoveLetterHint) {
			//check if is an error
			if (foundLetter) {
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundShowLetterHint();
			} else {
				GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundBalloonExplosion();
				QuestionManager.errorCount++;
        		verifyIfDeadman();
			}
		}
		VerifyAnswer(); // not calling this in verifyIfDeadman, because verifyIfDeadman is called only when an error occurs
	}
	
	/// <summary>
	/// Redraws the whole state from errorCount: balloons 0 up to 10 minus errorCount are shown and
	/// exactly one kid pose is active; at ten errors the kid falls and the level is lost. Example:
	/// 4 errors show balloons 0 to 5 and Kid[2].
	/// </summary>
	void verifyIfDeadman() {
		for (int i = 0; i < 10; i++) {
			Balloon[i].SetActive(false);
		}
		
		// With more than ten errors the bound is negative and no balloon is shown.
		for (int i = 0; i < (10-QuestionManager.errorCount); i++) {
			Balloon[i].SetActive(true);
		}
		
		for (int i = 0; i < 7; i++) {
			Kid[i].SetActive(false);
		}
		// Errors map to poses in steps: 0–1 to pose 0, 2–3 to 1, 4 to 2, 5 to 3, 6 to 4, 7–8 to 5,
		// 9–10 to 6. A count above ten matches no case and leaves every pose hidden.
		switch(QuestionManager.errorCount) {
			case 0: Kid[0].SetActive(true);
					break;
			case 1: Kid[0].SetActive(true); 
					break;
			case 2: Kid[1].SetActive(true); 
					break;
			case 3: Kid[1].SetActive(true); 
					break;
			case 4: Kid[2].SetActive(true); 
					break;
			case 5: Kid[3].SetActive(true); 
					break;
			case 6: Kid[4].SetActive(true); 
					break;
			case 7: Kid[5].SetActive(true); 
					break;
			case 8: Kid[5].SetActive(true); 
					break;	
			case 9: Kid[6].SetActive(true);
					break;
			case 10: Kid[6].SetActive(true);
					HideKid();
					HideKidText();
					break;
		}
		
		if (QuestionManager.errorCount >= 10) {
			showLostLevel();
		}
	}
	
	/// <summary>
	/// Spends a heart, restarts the countdown, locks the options and brings in the angel.
	/// </summary>
	void showLostLevel() {
		int hearts = MyPlayerPrefsManager.loadHeart();
		// Only an exact MAX_HEART count starts a new interval, since no countdown was running at
		// the maximum; with fewer hearts the running interval continues.
		if (hearts == MyGameConstants.MAX_HEART) {
			//start new interval
			MyPlayerPrefsManager.saveLastFreeHeartDateTime();
		} //else do not need to start new interval
		
		MyPlayerPrefsManager.saveHeart(hearts-1);
		
		// SetTimer starts or resumes the countdown now that the count is below the maximum.
		SetTimer();
		RefreshHeartLabel();
		
		clickDisabled = true;
		
		ShowAngel();
	}
	
	/// <summary>
	/// Moves the heart from HeartInitial to HeartDestination while it bounces from a tenth of its
	/// size to full size, then hides it.
	/// </summary>
	void ShowHeart ()
	{
		Heart.SetActive(true);
		TweenTransform tt = TweenTransform.Begin(Heart, 0.2f, HeartInitial.transform, HeartDestination.transform);
		tt.delay = 0.01f;
		tt.Play(true);
		TweenScale ts = TweenScale.Begin(Heart, 0.7f, new Vector3(1f, 1f, 1f));
		ts.from = new Vector3(0.1f, 0.1f, 0.1f);
		ts.method = UITweener.Method.BounceIn;
		ts.eventReceiver = this.gameObject;
		// The tweener calls this method by name on eventReceiver, so DesactivateHeart must keep
		// its name and its UITweener parameter.
		ts.callWhenFinished = "DesactivateHeart";
		ts.Play(true);
	}
	
	void DesactivateHeart (UITweener tw)
	{
		Heart.SetActive(false);
	}
	
	/// <summary>
	/// Swaps the angel for the kid and slides the kid in. clickDisabled ends false within this same
	/// call, so input opens right away, before the options coroutine finishes and sets the flag
	/// again.
	/// </summary>
	void ShowQuestionAnimation ()
	{
		clickDisabled = true;
		
		DesactivateAngel();
		DesactivateKid();
		
		HideKidText();
		HideAngelText();
		
		ShowKid();
		
		clickDisabled = false;
	}
	
	/// <summary>
	/// Slides the kid frame over one second from AngelDown to KidInitial, then ShowKidText runs
	/// through the tween callback.
	/// </summary>
	void ShowKid () {
		KidFrame.SetActive(true);
		TweenTransform tt = TweenTransform.Begin(KidFrame, 1.0f, AngelDown.transform, KidInitial.transform);
		tt.eventReceiver = this.gameObject;
		tt.callWhenFinished = "ShowKidText";
		tt.delay = 0.01f;
		tt.Play(true);
	}
	
	/// <summary>
	/// Redraws balloons and pose from the current error count before the kid text appears.
	/// </summary>
	void ShowKidText (UITweener tw) {
		verifyIfDeadman();
		
		KidText.SetActive(true);
		// A zero-length alpha tween makes the text opaque at once; the scale tween from zero gives
		// the visible pop.
		TweenAlpha ta = TweenAlpha.Begin(KidText, 0f, 1);
		ta.style = UITweener.Style.Once;
		ta.Play(true);
		TweenScale ts = TweenScale.Begin(KidText, 0.3f, new Vector3(1f, 1f, 1f));
		ts.from = new Vector3(0f, 0f, 0f);
		ts.method = UITweener.Method.BounceIn;
		ts.Play(true);
	}
	
	/// <summary>
	/// Drops the kid frame from KidInitial to KidDown over 0.3 s with a falling sound; the frame
	/// stays active.
	/// </summary>
	void HideKid () {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundFalling();
		TweenTransform tt = TweenTransform.Begin(KidFrame, 0.3f, KidInitial.transform, KidDown.transform);
		tt.delay = 0.01f;
		tt.Play(true);     
	}

	void HideKidText () {
		KidText.SetActive(false);
	}
	
	/// <summary>
	/// The lock stops repeated taps. With no hearts it opens the no-heart dialog and unlocks at
	/// once; otherwise the heart animation plays and StartQuestionAnimation unlocks when it ends.
	/// </summary>
	void AngelOnClick (GameObject receivedGO) {
		if (angelClickDisabled) {
			return;
		}
		angelClickDisabled = true;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		int heart = MyPlayerPrefsManager.loadHeart();
		if (heart <= 0) {
			ShowNoHeartDialogBox();
			angelClickDisabled = false;
		} else {
			ShowHeart();        
	        StartCoroutine(StartQuestionAnimation());
		}
	}
	
	/// <summary>
	/// Waits 0.8 s, just past the 0.7 s heart bounce, then hides the angel and waits 0.6 s before
	/// loading the question and showing the kid.
	/// </summary>
	IEnumerator StartQuestionAnimation() {
		yield return new WaitForSeconds(0.8f);
		HideAngelText();
		HideAngel();
		yield return new WaitForSeconds(0.6f);
		StartQuestion(false);
		ShowQuestionAnimation();
		angelClickDisabled = false;
	}

	void DesactivateAngel () {
		Angel.SetActive(false);
	}
	
	void DesactivateKid () {
		KidFrame.SetActive(false);
	}
	
	/// <summary>
	/// Brings the angel up from AngelDown to KidInitial, the same place the kid stands, over 1.2 s,
	/// then ShowAngelText runs through the tween callback.
	/// </summary>
	void ShowAngel () {
		Angel.SetActive(true);
		TweenTransform tt = TweenTransform.Begin(Angel, 1.2f, AngelDown.transform, KidInitial.transform);
		tt.eventReceiver = this.gameObject;
		tt.callWhenFinished = "ShowAngelText";
		tt.delay = 0.01f;
		tt.Play(true);
	}
	
	void ShowAngelText (UITweener tw) {
		AngelText.SetActive(true);
		TweenAlpha ta = TweenAlpha.Begin(AngelText, 0f, 1);
		ta.style = UITweener.Style.Once;
		ta.Play(true);
		TweenScale ts = TweenScale.Begin(AngelText, 0.3f, new Vector3(1f, 1f, 1f));
		ts.from = new Vector3(0f, 0f, 0f);
		ts.method = UITweener.Method.BounceIn;
		ts.Play(true);
	}
	
	void HideAngelText () {
		AngelText.SetActive(false);
	}
	
	/// <summary>
	/// Lifts the angel from KidInitial to AngelUp over 0.8 s; it stays active until
	/// ShowQuestionAnimation deactivates it.
	/// </summary>
	void HideAngel () {
		TweenTransform tt = TweenTransform.Begin(Angel, 0.8f, KidInitial.transform, AngelUp.transform);
		tt.delay = 0.01f;
		tt.Play(true);
	}
	
	/// <summary>
	/// Slots in use get index-based names, a letter and a cleared clicked flag and are snapped onto
	/// their backs; unused slots are scaled to zero. After the grids reflow the options pop in over
	/// seven steps of 0.05 s, four at a time, and only then is clickDisabled set. Example: step 0
	/// pops slots 0, 7, 14 and 21; step 6 pops 6, 13 and 20, since 27 is past the last slot.
	/// </summary>
	IEnumerator resetOptionsAndApplyStoredStates (bool disableClick)
	{        
		for (int i = 0; i < NumberOfOptions; i++) {
			if (i < QuestionManager.optionsLength) {
				OptionBacks[i].name = (MyGameConstants.PREFIX_OPTION_BACK_ID + i).ToString();
				TweenScale.Begin(OptionBacks[i], 0f, new Vector3(1f, 1f, 1f));
			    OptionButtons[i].name = (MyGameConstants.PREFIX_OPTION_ID + i).ToString();
				// A zero-length TweenTransform snaps the button onto its back, undoing any move
				// left from the previous question.
				TweenTransform.Begin(OptionButtons[i], 0f, OptionBacks[i].transform);
				MyOptionButton ob = OptionButtons[i].GetComponentInChildren<MyOptionButton>();
				ob.id = OptionButtons[i].name;
				// One character per option, so optionsInString must be at least optionsLength
				// long.
				ob.text = QuestionManager.optionsInString.Substring(i,1);
				ob.clicked = false;
			} else {
				TweenScale.Begin(OptionButtons[i], 0f, new Vector3(0f, 0f, 0f));
				TweenScale.Begin(OptionBacks[i], 0f, new Vector3(0f, 0f, 0f));
			}
		}
		
		GameObject gridOptions = GameObject.Find( pathOptions );
		GameObject gridOptionsBack = GameObject.Find( pathOptionsBack );
		gridOptions.GetComponent<UIGrid>().Reposition();
		gridOptionsBack.GetComponent<UIGrid>().Reposition();
		
		yield return new WaitForSeconds( 0.05f );
		
		for (int i = 0; i < 7; i++) {
			// Always true, since i stays below 7; Popup is called on every slot, including the
			// ones scaled to zero.
			if (i < NumberOfOptions) {
				MyOptionButton ob = OptionButtons[i].GetComponentInChildren<MyOptionButton>();
				ob.Popup(moveSpeed / 3f, 0f);
			}
			if ((i + 7) < NumberOfOptions) {
				MyOptionButton ob = OptionButtons[i+7].GetComponentInChildren<MyOptionButton>();
				ob.Popup(moveSpeed / 3f, 0f);
			}
			if ((i + 14) < NumberOfOptions) {
				MyOptionButton ob = OptionButtons[i+14].GetComponentInChildren<MyOptionButton>();
				ob.Popup(moveSpeed / 3f, 0f);
			}
			if ((i + 21) < NumberOfOptions) {
				MyOptionButton ob = OptionButtons[i+21].GetComponentInChildren<MyOptionButton>();
				ob.Popup(moveSpeed / 3f, 0f);
			}
			yield return new WaitForSeconds( 0.05f );
		}
		clickDisabled = disableClick;
	}
	
	/// <summary>
	/// Clears the children of answer tables 1 to 3 and their back tables; a table that cannot be
	/// found is skipped.
	/// </summary>
	void destroyAnswerFrame() {
		GameObject tableAnswer = GameObject.Find(pathAnswer1);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}
		tableAnswer = GameObject.Find(pathAnswer2);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}	
		tableAnswer = GameObject.Find(pathAnswer3);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}			
		
		tableAnswer = GameObject.Find(pathAnswerBack1);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}
		tableAnswer = GameObject.Find(pathAnswerBack2);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}	
		tableAnswer = GameObject.Find(pathAnswerBack3);
		
		if(tableAnswer) {
			foreach (Transform child in tableAnswer.transform) {
				GameObject.Destroy(child.gameObject);
			}				
		}
	}
	
	/// <summary>
	/// Splits the answer into words and fills the tables row by row. letterCount is the position in
	/// answerInString and the suffix of each slot name; it advances for every letter and every
	/// space slot, so slot i always matches answerInString[i]. currentLetterCount tracks how full
	/// the current table is. Spaces become inactive slots: medium between words on the same row,
	/// zero-sized before a word that starts a new row.
	/// </summary>
	void createAnswerFrame() {
		Vector3 scaleBig = new Vector3(0.6f, 0.6f, 1);
		Vector3 scaleMedian = new Vector3(0.3f, 0.3f, 1);
		Vector3 scaleSmall = new Vector3(0.0f, 0.0f, 1);
		
		string [] words = QuestionManager.answerInString.Split(' ');
		int currentLetterCount = 0;
		// Stays false until the first word is placed, so no space slot comes before it.
		bool firstTime = false;
		// Set when a word moves to a new table, so the space slot in front of that word is shrunk
		// to zero instead of medium.
		bool makeASmallLine = false;
		int letterCount = 0;
		
		int tableCount = 1;
		GameObject currentAnswerTable = GameObject.Find(pathAnswer + tableCount.ToString() );
		GameObject currentAnswerBackTable = GameObject.Find(pathAnswerBack + tableCount.ToString() );
		
		for (int i = 0; i < words.Length; i++) {
			int wordLength = words[i].Length;
			// A word longer than a row is placed letter by letter, moving to the next table
			// whenever the row is full. Example: a 15-letter word on an empty row puts 12 letters
			// in one table and 3 in the next.
			if (wordLength > numberOfLetterPerLine) {
				//word bigger
				if (firstTime) {
					if (makeASmallLine) {
						GameObject answerButton = NGUITools.AddChild(currentAnswerTable, btn_answer_button);
						answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
						answerButton.transform.localScale = scaleSmall;
						answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
						
						answerButton.SetActive(false);
						
						GameObject answerBack = NGUITools.AddChild(currentAnswerBackTable, btn_answer_back);
						answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
						answerBack.transform.localScale = scaleSmall;
						
						answerBack.SetActive(false);
						
						letterCount++;
						makeASmallLine = false;
					} else {
						GameObject answerButton = NGUITools.AddChild( currentAnswerTable, btn_answer_button );
						answerButton.transform.localScale = scaleMedian;
						answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
						answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
						
						answerButton.SetActive(false);
						
						GameObject answerBack = NGUITools.AddChild( currentAnswerBackTable, btn_answer_back );
						answerBack.transform.localScale = scaleMedian;
						answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
						
						answerBack.SetActive(false);
						
						letterCount++;
					}
				}
				
				for (int j = 0; j < wordLength; j++) {
					// In this branch the leading space slot is not counted in currentLetterCount.
					if ((numberOfLetterPerLine - currentLetterCount) <= 0) {
						//pula de linha
						currentAnswerTable.GetComponent<UITable>().Reposition();
						currentAnswerBackTable.GetComponent<UITable>().Reposition();

						tableCount++;
						currentAnswerTable = GameObject.Find(pathAnswer + tableCount.ToString() );
						currentAnswerBackTable = GameObject.Find(pathAnswerBack + tableCount.ToString() );
						
						currentLetterCount = 0; 
					}
					
					GameObject answerButton = NGUITools.AddChild( currentAnswerTable, btn_answer_button );
					answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
					answerButton.transform.localScale = scaleBig;
					answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
					answerButton.GetComponent<MyAnswerButton>().visible = false;
					
					GameObject answerBack = NGUITools.AddChild( currentAnswerBackTable, btn_answer_back );
					answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
					answerBack.transform.localScale = scaleBig;
					
					letterCount++;
					
					currentLetterCount = currentLetterCount + 1;
				}				
				
				firstTime = true;
			} else {
				//word smaller
				if (((numberOfLetterPerLine - currentLetterCount)) >= wordLength ) {
					currentLetterCount = currentLetterCount + wordLength + 1;
					
					//put a " " first
					if (firstTime) {
						if (makeASmallLine) {
							GameObject answerButton = NGUITools.AddChild( currentAnswerTable, btn_answer_button );
							answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
							answerButton.transform.localScale = scaleSmall;
							answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
							
							answerButton.SetActive(false);
							
							GameObject answerBack = NGUITools.AddChild( currentAnswerBackTable, btn_answer_back );
							answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
							answerBack.transform.localScale = scaleSmall;
							
							answerBack.SetActive(false);
							
							letterCount++;
							makeASmallLine = false;
						} else {
							GameObject answerButton = NGUITools.AddChild( currentAnswerTable, btn_answer_button );
							answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
							answerButton.transform.localScale = scaleMedian;
							answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
							
							answerButton.SetActive(false);

							GameObject answerBack = NGUITools.AddChild( currentAnswerBackTable, btn_answer_back );
							answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
							answerBack.transform.localScale = scaleMedian;
							
							answerBack.SetActive(false);

							letterCount++;  
						}
					}
					
					for (int j = 0; j < wordLength; j++) {
						GameObject answerButton = NGUITools.AddChild( currentAnswerTable, btn_answer_button );
						answerButton.name = (MyGameConstants.PREFIX_ANSWER_ID + letterCount).ToString();
						answerButton.transform.localScale = scaleBig;
						answerButton.GetComponent<MyAnswerButton>().text = QuestionManager.answerInString[letterCount].ToString();
						answerButton.GetComponent<MyAnswerButton>().visible = false;

						GameObject answerBack = NGUITools.AddChild( currentAnswerBackTable, btn_answer_back );
						answerBack.name = (MyGameConstants.PREFIX_ANSWER_BACK_ID + letterCount).ToString();
						answerBack.transform.localScale = scaleBig;
						
						letterCount++;
					}					
					
					firstTime = true;
				} else {
					//pula de linha
					currentAnswerTable.GetComponent<UITable>().Reposition();
					currentAnswerBackTable.GetComponent<UITable>().Reposition();
					tableCount++;
					currentAnswerTable = GameObject.Find(pathAnswer + tableCount.ToString() );
					currentAnswerBackTable = GameObject.Find(pathAnswerBack + tableCount.ToString() );
					
					currentLetterCount = 0;
					makeASmallLine = true;
					// Retries the same word on the new table, where it now starts a row and its
					// space slot is shrunk.
					i--;
				}
			}
		}
		
		// The last table used has not been repositioned inside the loop, so it is done here.
		currentAnswerTable.GetComponent<UITable>().Reposition();
		currentAnswerBackTable.GetComponent<UITable>().Reposition();
	}    
	
	void showQuestion ()
	{
		// Categories start at 1, so one is subtracted to index CATEGORY_QUESTION.
		Question.text = MyGameConstants.CATEGORY_QUESTION[MyPlayerPrefsManager.loadCategoryToPlay() - 1] + QuestionManager.question; 
		verifyIfDeadman();
	}
	
	/// <summary>
	/// Called by the hint dialog with the player's choice; false means declined. Coins are taken
	/// only when a letter is actually revealed.
	/// </summary>
	void executeHintShowLetter (bool execute) {
		if (!execute) {
			return;
		}
		if (clickDisabled) {
			return;
		}
		int coins = MyPlayerPrefsManager.loadCoin();
		if (coins >= MyGameConstants.COIN_HINT_SHOW_LETTER) {
			//if there is an option that is not correct, show it 
			//and deducts coins if there is any option
			if (executeHintShowLetter_start()) {
				MyPlayerPrefsManager.saveCoin(coins - MyGameConstants.COIN_HINT_SHOW_LETTER);
				RefreshCoinText();
				VerifyAnswer();
			}
		} else {
			MyMessageDialogBoxManager messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
			messageDialogBoxManager.MessageText = Localization.Get("NoCoin");
			messageDialogBoxManager.dialogBoxDelegate = ShowCoinShop;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
		}
	}
	
	/// <summary>
	/// Finds the first answer position not yet revealed and the first option holding the same
	/// character, then taps it through optionOnClick, which reveals every copy. Returns false when
	/// no such position and option pair exists.
	/// </summary>
	bool executeHintShowLetter_start () {
		for (int answerCount = 0; answerCount < QuestionManager.answerLength; answerCount++) {
			if (!QuestionManager.answerSelection[answerCount]) {
				// need to answer this letter
				for (int optionCount = 0; optionCount < QuestionManager.optionsLength; optionCount++) {
					if (QuestionManager.optionsInString[optionCount].ToString().Equals(QuestionManager.answerInString[answerCount].ToString())) {
						//this option answers this letter
						optionOnClick( OptionButtons[optionCount] );
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Coins are taken only when an option was removed; if none can be removed, the dialog says all
	/// options are correct and has no follow-up delegate.
	/// </summary>
	void executeHintRemoveLetter (bool execute) {
		if (!execute) {
			return;
		}
		if (clickDisabled) {
			return;
		}
		int coins = MyPlayerPrefsManager.loadCoin();
		if (coins >= MyGameConstants.COIN_HINT_REMOVE_LETTER) {
			//deducts coins if an option is removed
			if (executeHintRemoveLetter_start()) {
				MyPlayerPrefsManager.saveCoin(coins - MyGameConstants.COIN_HINT_REMOVE_LETTER);
				RefreshCoinText();
			} else {
				MyMessageDialogBoxManager messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
				messageDialogBoxManager.MessageText = Localization.Get("AllOptionsCorrect");
				messageDialogBoxManager.dialogBoxDelegate = null;
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
			}
		} else {
			//show dialog box and if the user touch the coin amount, show coin shop
			MyMessageDialogBoxManager messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
			messageDialogBoxManager.MessageText = Localization.Get("NoCoin");
			messageDialogBoxManager.dialogBoxDelegate = ShowCoinShop;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
		}
	}
	
	/// <summary>
	/// Picks a random start, scans from it to the end and then from the start of the list back to
	/// it, so each option is checked once. An option is removable if it has not been selected and
	/// its character is not in the answer. Example: with 10 options and a start of 7 the order is
	/// 7, 8, 9, 0 to 6.
	/// </summary>
	public bool executeHintRemoveLetter_start () {
		bool remove;
		string answerCharAtI;
		
		int initialIndex = UnityEngine.Random.Range(0, QuestionManager.optionsLength);
		
		//each loop turn to find an letter that is not in the answer array and is not hide
		//must use the two loops below to not popup always the same letter
		for (int optionCount = initialIndex; optionCount < QuestionManager.optionsLength; optionCount++) {
			remove = true;
			if (!QuestionManager.optionSelection[optionCount]) {
				for (int answerCount = 0; answerCount < QuestionManager.answerLength; answerCount++) {
					answerCharAtI = QuestionManager.answerInString.Substring(answerCount, 1);
					if (QuestionManager.optionsInString[optionCount].ToString().Equals(answerCharAtI)) {
						//the letter is found in the answer. Don't removed it
						remove = false;
						break;
					}
				}
				if (remove) {
					GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundRemoveLetterHint();
					// Marked before the tap so later scans skip this option.
					QuestionManager.optionSelection[optionCount] = true;
					optionOnClickRemoveLetterHint( OptionButtons[optionCount] );
					return true;
				}  
			} 
		}
		
		for (int optionCount = 0; optionCount < initialIndex; optionCount++) {
			remove = true;
			if (!QuestionManager.optionSelection[optionCount]) {
				for (int answerCount = 0; answerCount < QuestionManager.answerLength; answerCount++) {
					answerCharAtI = QuestionManager.answerInString.Substring(answerCount, 1);
					if (QuestionManager.optionsInString[optionCount].ToString().Equals(answerCharAtI)) {
						//the letter is found in the answer. Don't removed it
						remove = false;
						break;
					}
				}
				if (remove) {
					GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundRemoveLetterHint();
					QuestionManager.optionSelection[optionCount] = true;
					optionOnClickRemoveLetterHint( OptionButtons[optionCount] );
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Deducts the price and shows the end-of-level dialog; the catch shows the dialog even if
	/// saving or refreshing the coins throws.
	/// </summary>
	void executeHintSolveQuestion (bool execute) {
		if (!execute) {
			return;
		}
		if (clickDisabled) {
			return;
		}
		int coins = MyPlayerPrefsManager.loadCoin();
		if (coins >= MyGameConstants.COIN_HINT_SOLVE_QUESTION) {
			try {
				MyPlayerPrefsManager.saveCoin(coins - MyGameConstants.COIN_HINT_SOLVE_QUESTION);
				RefreshCoinText();
				ShowEndLevelDialogBox();
			} catch (Exception) {
				ShowEndLevelDialogBox();
			}
		} else {
			MyMessageDialogBoxManager messageDialogBoxManager = MessageDialogBox.GetComponent<MyMessageDialogBoxManager>();
			messageDialogBoxManager.MessageText = Localization.Get("NoCoin");
			messageDialogBoxManager.dialogBoxDelegate = ShowCoinShop;
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.MessageDialogBox);
		}
	}
	
	/// <summary>
	/// Opens the end-of-level dialog when QuestionManager reports the answer complete.
	/// </summary>
	void VerifyAnswer() {
		if (QuestionManager.verifyAnswer()) {
			ShowEndLevelDialogBox();
		}
	}
	
	/// <summary>
	/// The dialog runs SelectNextLevel through its delegate when it closes.
	/// </summary>
	void ShowEndLevelDialogBox ()
	{
		MyEndLevelDialogBoxManager endLevelDialogBoxManager = EndLevelDialogBox.GetComponent<MyEndLevelDialogBoxManager>();
		endLevelDialogBoxManager.dialogBoxDelegate = SelectNextLevel;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndLevelDialogBox);
	}
	
	/// <summary>
	/// When every level of the stage is solved and VerifyIfSolvedStageFromDB returns false, the
	/// last played level is reset to 1 and the end-of-stage dialog opens. Otherwise it moves to the
	/// next level, or goes back when this was the last one. Example with 10 levels: level 10 saves
	/// level 1 and goes back; level 4 saves 5 and starts it.
	/// </summary>
	void SelectNextLevel () {
		int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(QuestionManager.category, QuestionManager.stage);
		int solvedLevels = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(QuestionManager.category, QuestionManager.stage);
		if (solvedLevels >= numberOfLevels) {
			if (!QuestionManager.VerifyIfSolvedStageFromDB()) {
				MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
				ShowEndStageDialogBox();
			} else {
				if (numberOfLevels <= QuestionManager.level) {
					MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
					GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
				} else {
					MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, (QuestionManager.level+1));
					MyPlayerPrefsManager.saveLevelToPlay(QuestionManager.level+1);
					// StartQuestion reads the level from player prefs, so it must be saved first.
					StartQuestion( false );
				}
			}			
		} else {
			if (numberOfLevels <= QuestionManager.level) {
				MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, 1);
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
			} else {
				MyDatabaseManager.SaveLastPlayLevelToDB(QuestionManager.category, QuestionManager.stage, (QuestionManager.level+1));
				MyPlayerPrefsManager.saveLevelToPlay(QuestionManager.level+1);
				StartQuestion( false );
			}
		}
	}
	
	void ShowEndStageDialogBox ()
	{
		MyEndStageDialogBoxManager endStageDialogBoxManager = EndStageDialogBox.GetComponent<MyEndStageDialogBoxManager>();
		endStageDialogBoxManager.dialogBoxDelegate = SelectNextStage;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndStageDialogBox);
	}
	
	/// <summary>
	/// Goes to the stage screen unless all stages are solved and VerifyIfSolvedCategoryFromDB
	/// returns false, in which case the end-of-category dialog opens.
	/// </summary>
	void SelectNextStage () {
		int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB(QuestionManager.category);
		int solvedStages = MyDatabaseManager.GetNumberOfSolvedStagesFromDB(QuestionManager.category);
		if (solvedStages >= numberOfStages) {
			if (!QuestionManager.VerifyIfSolvedCategoryFromDB()) {
				ShowEndCategoryDialogBox();
			} else { 
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
			}
		} else {
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
		}
	}
	
	void ShowEndCategoryDialogBox ()
	{
		MyEndCategoryDialogBoxManager endCategoryDialogBoxManager = EndCategoryDialogBox.GetComponent<MyEndCategoryDialogBoxManager>();
		endCategoryDialogBoxManager.dialogBoxDelegate = SelectNextCategory;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndCategoryDialogBox);
	}
	
	/// <summary>
	/// Same pattern one level up: the end-of-game dialog opens only when all categories are solved
	/// and VerifyIfSolvedGameFromDB returns false.
	/// </summary>
	void SelectNextCategory () {
		int numberOfCategories = MyDatabaseManager.LoadNumberOfCategoriesFromDB();
		int solvedCategories = MyDatabaseManager.GetNumberOfSolvedCategoriesFromDB();
		if (solvedCategories >= numberOfCategories) {
			if (!QuestionManager.VerifyIfSolvedGameFromDB()) {
				ShowEndGameDialogBox();
			} else { 
				GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
			}
		} else {
			GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseCategoryScreen);
		}
	}
	
	void ShowEndGameDialogBox ()
	{
		MyEndGameDialogBoxManager endGameDialogBoxManager = EndGameDialogBox.GetComponent<MyEndGameDialogBoxManager>();
		endGameDialogBoxManager.dialogBoxDelegate = SelectNextGame;
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.EndGameDialogBox);
	}
	
	/// <summary>
	/// Delegate of the end-of-game dialog; returns to the start screen.
	/// </summary>
	void SelectNextGame () {
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.StartScreen);
	}
	
	void ShowCoinShop() { 
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
	
	/// <summary>
	/// The three hint buttons share one HintDialogBox and set its title, a message with the price,
	/// the hint type and the delegate that receives the player's choice.
	/// </summary>
	void SolveHintButtonOnClick (GameObject receivedGO)
    {
		if (clickDisabled) {
			return;
		}
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        MyHintDialogBoxManager hintDialogBoxManager = HintDialogBox.GetComponent<MyHintDialogBoxManager>();
        hintDialogBoxManager.TitleText = Localization.Get("HintSolveTitle");
        hintDialogBoxManager.MessageText = string.Format(Localization.Get("HintSolveMessage"), MyGameConstants.COIN_HINT_SOLVE_QUESTION.ToString ());
        hintDialogBoxManager.HintType = MyHintEnum.HINT_SOLVE_QUESTION;
        hintDialogBoxManager.dialogBoxDelegate = executeHintSolveQuestion;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HintDialogBox);
    }
	
	void ShowLetterHintButtonOnClick (GameObject receivedGO)
    {
		if (clickDisabled) {
			return;
		}
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        MyHintDialogBoxManager hintDialogBoxManager = HintDialogBox.GetComponent<MyHintDialogBoxManager>();
        hintDialogBoxManager.TitleText = Localization.Get("HintShowLetterTitle");
        hintDialogBoxManager.MessageText = string.Format(Localization.Get("HintShowLetterMessage"), MyGameConstants.COIN_HINT_SHOW_LETTER.ToString ());
        hintDialogBoxManager.HintType = MyHintEnum.HINT_SHOW_LETTER;
        hintDialogBoxManager.dialogBoxDelegate = executeHintShowLetter;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HintDialogBox);
    }
	
	void RemoveLetterHintButtonOnClick (GameObject receivedGO)
    {
		if (clickDisabled) {
			return;
		}
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
        MyHintDialogBoxManager hintDialogBoxManager = HintDialogBox.GetComponent<MyHintDialogBoxManager>();
        hintDialogBoxManager.TitleText = Localization.Get("HintRemoveLetterTitle");
        hintDialogBoxManager.MessageText = string.Format(Localization.Get("HintRemoveLetterMessage"), MyGameConstants.COIN_HINT_REMOVE_LETTER.ToString ());
        hintDialogBoxManager.HintType = MyHintEnum.HINT_REMOVE_LETTER;
        hintDialogBoxManager.dialogBoxDelegate = executeHintRemoveLetter;
        GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.HintDialogBox);
    }

	/// <summary>
	/// Setting 0 means hints are shown: a tap then hides the three buttons and saves 1; any other
	/// value shows them and saves 0.
	/// </summary>
	void HintsButtonOnClick (GameObject receivedGO)
    {
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		if (MyPlayerPrefsManager.loadShowHintSetting() == 0) {
			HideButtonWithAnimation(SolveHintButton);
			HideButtonWithAnimation(ShowLetterHintButton);
			HideButtonWithAnimation(RemoveLetterHintButton);
			MyPlayerPrefsManager.saveShowHintSetting(1);	
		} else {
			ShowButtonWithAnimation(SolveHintButton);
			ShowButtonWithAnimation(ShowLetterHintButton);
			ShowButtonWithAnimation(RemoveLetterHintButton);
			MyPlayerPrefsManager.saveShowHintSetting(0);		
		}
    }
	
	/// <summary>
	/// Same setting as HintsButtonOnClick, applied instantly with no animation.
	/// </summary>
	void ShowOrHideHintButtons () {
		if (MyPlayerPrefsManager.loadShowHintSetting() == 0) {
			//show hints
			SolveHintButton.SetActive(true);
			ShowLetterHintButton.SetActive(true);
			RemoveLetterHintButton.SetActive(true);
		} else {
			//hide hints
			SolveHintButton.SetActive(false);
			ShowLetterHintButton.SetActive(false);
			RemoveLetterHintButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Snaps the button to zero scale and then bounces it up to full size over 0.3 s.
	/// </summary>
	void ShowButtonWithAnimation (GameObject button) {
		button.SetActive(true);
		TweenScale ts = TweenScale.Begin(button, 0f, new Vector3(0f, 0f, 0f));
		ts.Play(true);
		ts = TweenScale.Begin(button, 0.3f, new Vector3(1f, 1f, 1f));
		ts.method = UITweener.Method.BounceIn;
		ts.Play(true);
	}
	
	/// <summary>
	/// Shrinks the button over 0.3 s, and DesactivateButton turns it off when the tween ends, so a
	/// hidden button cannot be tapped.
	/// </summary>
	void HideButtonWithAnimation (GameObject button) {
		TweenScale ts = TweenScale.Begin(button, 0.3f, new Vector3(0f, 0f, 0f));
		ts.style = UITweener.Style.Once;
		ts.eventReceiver = this.gameObject;
		ts.method = UITweener.Method.BounceOut;
		ts.callWhenFinished = "DesactivateButton";
		ts.Play(true);
	}
	
	/// <summary>
	/// tw.gameObject is the button that was shrunk, so one callback serves all three hint buttons.
	/// </summary>
	void DesactivateButton (UITweener tw)
	{
		tw.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the localized app name, whatever the category.
	/// </summary>
	void RefreshCategoryText () {
		CategoryLabel.text = Localization.Get("AppName");
	}
	
	/// <summary>
	/// Shows the localized "Level" text followed by category-stage-level as stored in player prefs,
	/// for example 2-3-7.
	/// </summary>
	void RefreshLevelText () {
		LevelLabel.text = Localization.Get("Level") + ": " + MyPlayerPrefsManager.loadCategoryToPlay() + "-" + MyPlayerPrefsManager.loadStageToPlay() + "-" + MyPlayerPrefsManager.loadLevelToPlay();
	}
	
	/// <summary>
	/// Reads the balance from player prefs each time, so it reflects every deduction made before
	/// the call.
	/// </summary>
	void RefreshCoinText () {
		CoinLabel.text = MyPlayerPrefsManager.loadCoin().ToString();
	}
}
