/*
 * Answer button whose property setters drive its look. Setting clicked to true shrinks it away,
 * and false re-enables it; visible pops it in to 0.6 scale or hides it at once; text is copied to
 * the child label. NGUI tweens animate the scale.
 */
using UnityEngine;
using System.Collections;

public class MyAnswerButton : MonoBehaviour {
	
	public string id;
	private string _text = string.Empty;
	private bool _clicked = false;
	private bool _visible = false;
	
	

	public bool clicked{
		
		get{return _clicked;}
		// Setting the same value again still replays the animation.
		set{_clicked = value; ChangeState();}
	}
	
	public bool visible{
		
		get{ return _visible;}
		set{ 
			_visible = value;
			ChangeVisibility();
		}
	}
	
	public string text{
		
		get{return _text;}
		set{ 
		
			_text = value;
			ChangeText();
		}
	}
	
	void ChangeState(){
		
		if(_clicked){
			StartCoroutine(Desactivate());
		}else{

			// Reactivates the object and its child button after a click hid it.
			this.gameObject.SetActive(true);
			this.gameObject.GetComponentInChildren<UIButton>().isEnabled = true;
		}
	}
	
	void ChangeText(){
		
		this.gameObject.GetComponentInChildren<UILabel>().text = _text;
	}
	
	void ChangeVisibility(){
		
		if(_visible){
			Popup(0.1f, 0.0f);
		}else{
			
			StartCoroutine(DesactivateRapidly());
		}
	}
	
	/// <summary>
	/// Clears clicked through the field, so no animation runs, but clears text through its property
	/// so the label updates.
	/// </summary>
	public void reset(){
		
		id = string.Empty;
		_clicked = false;
		text = string.Empty;

	}
		
	IEnumerator Desactivate(){
		
		// Shrinks the button to zero scale over 0.3 seconds.
		TweenScale animation = TweenScale.Begin(this.gameObject, 0.3f, new Vector3(0.0f,0.0f,0.0f));	
		animation.style =  UITweener.Style.Once;
		animation.delay = 0.01f;
		animation.Play(true);
		
		yield return new WaitForSeconds(0.3f);
	}
	
	IEnumerator DesactivateRapidly(){
			
		TweenScale animation = TweenScale.Begin(this.gameObject, 0.0f, new Vector3(0.0f,0.0f,0.0f));
		animation.style =  UITweener.Style.Once;
		animation.delay = 0.01f;
		animation.Play(true);
		
		yield return new WaitForSeconds(0.0f);
	}

	
	
	public void Popup( float tweenSpeed, float tweenDelay){
		
		// The first Begin snaps the scale to zero, then the second starts growing it to 0.6 over
		// tweenSpeed seconds after tweenDelay.
		TweenScale animation = TweenScale.Begin(this.gameObject, 0.0f, new Vector3(0.0f,0.0f,0.0f));
		animation = TweenScale.Begin(this.gameObject, tweenSpeed, new Vector3(0.6f,0.6f,0.6f));
		animation.delay = tweenDelay;
		animation.Play(true);	
	}
}
