using UnityEngine;

public class MyMessageDialogBoxManager : MonoBehaviour
{
    public GameObject CloseButton;
    public UILabel UILabelMessage; // Receives Message Text gameobject
	private string _MessageText; // Has Message text
	private bool clickDisabled; // Allows 1 delegate per click, blocks the gameobject to recive click events when not active
	public DialogBoxResultDelegate dialogBoxDelegate;

	void Awake () {
		clickDisabled = true;
		if (CloseButton != null) {
			UIEventListener.Get (CloseButton).onClick = CloseButtonOnClick;
		}
	}

	void OnEnable(){
		clickDisabled = false;
	}

	private void CloseButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		} else {
			clickDisabled = true;
			GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
			if (dialogBoxDelegate != null) { // If there's a delegate to be called, call it
				dialogBoxDelegate ();
			}
		}
	}

    public string MessageText
	{
        get { return _MessageText; }
        set { 
			_MessageText = value;
			UILabelMessage.text = _MessageText;
        }
    }

	public delegate void DialogBoxResultDelegate ();
}
