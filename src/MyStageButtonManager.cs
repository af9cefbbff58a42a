/*
 * Drives one stage button's visuals through property setters. Each setter stores its value and
 * then pushes it straight to the matching UI component, so callers only need to assign properties.
 * Solved is write-only and shows or hides the checkLockImage sprite.
 */
using UnityEngine;

public class MyStageButtonManager : MonoBehaviour 
{
	public UISprite checkLockImage;
	public UILabel progressBarText;
	
	private string _StageText;
	private float _StageProgressValue;
	private string _StageProgressBarText;
	private bool _Solved;
	
	public bool Solved
	{
		set{_Solved = value; ChangeSolved();}
	}

	public string StageText 
	{
		get{return _StageText;}
		set{_StageText = value; ChangeStageText();}
	}

	public float StageProgressValue 
	{ 
		get{return _StageProgressValue;}
		set{_StageProgressValue = value; ChangeProgressValue();}
	}
	
	public string StageProgressBarText 
	{ 
		get{return _StageProgressBarText;}
		set{_StageProgressBarText = value; ChangeProgressBarText();}
	}

	private void ChangeStageText()
	{
		// Writes to whichever UILabel GetComponentInChildren finds first, so the hierarchy order
		// decides which label shows the stage text.
		gameObject.GetComponentInChildren<UILabel>().text = _StageText;
	}

	private void ChangeProgressValue()
	{
		// A UISlider value is NGUI's 0 to 1 fill fraction; for example, 0.5 fills half the bar.
		gameObject.GetComponentInChildren<UISlider>().value = _StageProgressValue;
	}
	
	private void ChangeProgressBarText()
	{
		progressBarText.text = _StageProgressBarText;
	}
	
	private void ChangeSolved()
	{
		if(_Solved)
		{
			checkLockImage.enabled = true;
		}
		else
		{
			checkLockImage.enabled = false;
		}
	}
}
