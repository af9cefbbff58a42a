using UnityEngine;

public class MyHintDialogBoxManager : MonoBehaviour
{
	public UISprite SolveHintIcon;
	public UISprite ShowLetterHintIcon;
	public UISprite RemoveLetterHintIcon;
	private MyHintEnum _HintType;
	public GameObject OkButton;
    public GameObject CancelButton;
    public UILabel UILabelTitle; // Receives Title Text gameobject
	private string _TitleText; // Has BoxTitle text
    public UILabel UILabelMessage; // Receives Message Text gameobject
	private string _MessageText; // Has Message text
	private bool clickDisabled; // Allows 1 delegate per click, blocks the gameobject to recive click events when not active
	public DialogBoxResultDelegate dialogBoxDelegate;
	
	void Awake () {
		clickDisabled = true;
		if (OkButton != null) {
			UIEventListener.Get (OkButton).onClick = OkButtonOnClick;
		}
		if (CancelButton != null) {
			UIEventListener.Get (CancelButton).onClick = CancelButtonOnClick;
		}
	}

	void OnEnable(){
		clickDisabled = false;
	}

	private void OkButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		}
		clickDisabled = true;
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
		GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
		if(dialogBoxDelegate != null){ // If there's a delegate to be called, call it
			dialogBoxDelegate (true); // Send true, as response
		}
	}

	private void CancelButtonOnClick (GameObject go) {
		if (clickDisabled) {
			return;
		} else {
			clickDisabled = true;
			GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundClick ();
			GameObject.Find ("GameManager").GetComponent<MyScreensLoader> ().GoBack ();
			if (dialogBoxDelegate != null) { // If there's a delegate to be called, call it
				dialogBoxDelegate (false); // Send false, as response
			}
		}
	}

	public MyHintEnum HintType {
		get{ return _HintType; }
		set{ _HintType = value; 
			switch(_HintType){
				case MyHintEnum.HINT_SOLVE_QUESTION:
					SolveHintIcon.enabled = true;
					ShowLetterHintIcon.enabled = false;
					RemoveLetterHintIcon.enabled = false;
					break;
				case MyHintEnum.HINT_SHOW_LETTER:
					SolveHintIcon.enabled = false;
					ShowLetterHintIcon.enabled = true;
					RemoveLetterHintIcon.enabled = false;
					break;
				case MyHintEnum.HINT_REMOVE_LETTER:
					SolveHintIcon.enabled = false;
					ShowLetterHintIcon.enabled = false;
					RemoveLetterHintIcon.enabled = true;
					break;
			}
		}
	}

    public string TitleText
	{
        get { return _TitleText; }
        set {
			_TitleText = value;
			UILabelTitle.text = _TitleText;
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

	public delegate void DialogBoxResultDelegate (bool response);
}
