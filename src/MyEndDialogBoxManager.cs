using UnityEngine;

/// <summary>
/// Base of the end-level, end-stage, end-category and end-game dialog boxes. Opening one saves
/// what was solved (SaveSolved); Next closes it and then calls the delegate.
/// </summary>
public abstract class MyEndDialogBoxManager : MonoBehaviour
{
	public GameObject NextButton;
	public UILabel CoinLabel; // Receives the play screen's coin label
	public MyQuestionManager QuestionManager;
	private bool clickDisabled; // Allows 1 delegate per click, blocks the gameobject to recive click events when not active
	public DialogBoxResultDelegate dialogBoxDelegate;

	void Awake () {
		clickDisabled = true;
		if (NextButton != null) {
			UIEventListener.Get (NextButton).onClick = NextButtonClick;
		}
	}

	void OnEnable () {
		clickDisabled = false;
		SaveSolved ();
		CoinLabel.text = MyPlayerPrefsManager.loadCoin ().ToString ();
	}

	/// <summary>
	/// Plays the dialog's sound and saves what was solved, paying coins for a first solve.
	/// </summary>
	protected abstract void SaveSolved ();

	protected void GiveCoins (int coins) {
		MyPlayerPrefsManager.saveCoin (MyPlayerPrefsManager.loadCoin () + coins);
	}

	private void NextButtonClick (GameObject go) {
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
		NextButtonOnClick (go);
	}

	public void NextButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		}
		clickDisabled = true;
		GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
		if (dialogBoxDelegate != null) { // If there's a delegate to be called, call it
			dialogBoxDelegate ();
		}
	}

	public delegate void DialogBoxResultDelegate ();
}
