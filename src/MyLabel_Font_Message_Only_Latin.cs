/*
 * Forces a UILabel to the Latin message font, its material and the Bold style on every enable or
 * relocalization. The label's position is left unchanged.
 */
using UnityEngine;

public class MyLabel_Font_Message_Only_Latin : MonoBehaviour {
	public bool Bold;
	
	void OnEnable () {
		UILabel my_label = gameObject.GetComponent<UILabel>();
		
		// Change TrueTypeFont and material
		Font myFont = Resources.Load(MyGameConstants.FONT_MESSAGE_LATIN, typeof(Font)) as Font;
		Material myMaterial = Resources.Load(MyGameConstants.FONT_MESSAGE_LATIN + "/Font Material", typeof(Material)) as Material;
		my_label.trueTypeFont = myFont;
		my_label.material = myMaterial;
		// Change font style
		if (Bold) {
			my_label.fontStyle = FontStyle.Bold;
		} else {
			my_label.fontStyle = FontStyle.Normal;
		}
	}
	
	/// <summary>
	/// Reapplies the font after a language change.
	/// </summary>
	void OnLocalize () {
		OnEnable();
	}
}
