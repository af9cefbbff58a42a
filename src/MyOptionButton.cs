using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one answer button whose clicked state hides or shows it by scale. Setting clicked to true
/// snaps it to zero. Setting it to false restores full size within 0.01 seconds. Popup replays the
/// grow with a chosen speed and delay, and text is copied onto the first child UILabel.
/// </summary>
public class MyOptionButton : MonoBehaviour
{
	public string id;
	private bool _clicked;
	private string _text = string.Empty;
	
	public bool clicked
	{
		get { return _clicked; }
		set {
			_clicked = value;
			ChangeState();
		}
	}
	
	public string text
	{
		get { return _text; }
		set {
			_text = value;
			ChangeText();
		}
	}
	
	private void ChangeText (){
		//	Change Option Button Text
		gameObject.GetComponentInChildren<UILabel>().text = _text;
	}
	
	private void ChangeState(){
		if( _clicked ) {
			StartCoroutine(Desactivate());
		}
		else{
			// The zero-length tween jumps the scale to zero first, so the next tween always grows
			// from nothing.
			TweenScale my_tween_scale = TweenScale.Begin (this.gameObject, 0.0f, new Vector3(0, 0, 0));
			my_tween_scale = TweenScale.Begin (this.gameObject, 0.01f, new Vector3(1, 1, 1));
			my_tween_scale.delay = 0.0f;
			my_tween_scale.Play(true);
		}
	}

	/// <summary>
	/// reset writes _clicked directly, so it clears the flag without running a scale tween. The
	/// label is still emptied through the text setter.
	/// </summary>
	public void reset(){
		id = string.Empty;
		_clicked = false;
		text = string.Empty;
	}

	IEnumerator Desactivate()
	{	
		TweenScale my_tween_scale = TweenScale.Begin (this.gameObject, 0.0f, new Vector3(0, 0, 0));
		my_tween_scale.style = UITweener.Style.Once;
		my_tween_scale.delay = 0.0f;
		my_tween_scale.Play(true);
		yield return new WaitForSeconds(0.01f);
	}

	public void Popup(float tweenSpeed, float tweenDelay){
		TweenScale my_tween_scale = TweenScale.Begin (this.gameObject, 0.0f, new Vector3(0, 0, 0));
		// For example, Popup(0.3f, 0.5f) waits half a second and then grows the button from zero
		// to full size over 0.3 seconds.
		my_tween_scale = TweenScale.Begin (this.gameObject, tweenSpeed, new Vector3(1, 1, 1));
		my_tween_scale.delay = tweenDelay;
		my_tween_scale.Play(true);
	}
}
