/*
 * Runs the exit dialog: Confirm quits the application and Cancel goes back one screen through
 * MyScreensLoader, each after a click sound. The flag is set in Awake, cleared each time the
 * dialog is enabled and set again by the first click, so only one button acts each time the dialog
 * is shown.
 */
using UnityEngine;

public class MyExitDialogBoxManager : MonoBehaviour
{
	public GameObject ConfirmButton;
	public GameObject CancelButton;
	private bool clickDisabled; // Allows 1 action per click, blocks the gameobject to recive click events when not active

	void Awake () {
		clickDisabled = true;
		if (ConfirmButton != null) {
			UIEventListener.Get (ConfirmButton).onClick = ConfirmButtonOnClick;
		}
		if (CancelButton != null) {
			UIEventListener.Get (CancelButton).onClick = CancelButtonOnClick;
		}
	}

	void OnEnable(){
		clickDisabled = false;
	}

	private void ConfirmButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		}
		clickDisabled = true;
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
		// In the Unity editor Application.Quit does nothing, so Confirm seems to have no effect
		// there.
		Application.Quit ();
	}

	private void CancelButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		}
		clickDisabled = true;
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
		GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
	}
}
