using UnityEngine;

/// <summary>
/// Switches a UILabel between the Korean and Latin title font sets by the current language, on
/// enable and on relocalization. Bold picks the style. Korean moves the label from its Awake-time
/// Y, and Latin puts it back.
/// </summary>
public class MyLabel_Font_Title : MonoBehaviour {
	public bool Bold;
	private float initialY;

	void Awake(){
		initialY = gameObject.transform.localPosition.y;
	}

	void OnEnable () {
		UILabel my_label = gameObject.GetComponent<UILabel>();

		// Only the exact name "Korean" selects the Korean set, and every other language falls to
		// Latin.
		if (Localization.language.Equals ("Korean")) {
			// Change TrueTypeFont and material
			Font myFont = Resources.Load (MyGameConstants.FONT_TITLE_KOREAN, typeof(Font)) as Font;
			Material myMaterial = Resources.Load (MyGameConstants.FONT_TITLE_KOREAN + "/Font Material", typeof(Material)) as Material;
			my_label.trueTypeFont = myFont;
			// The new Y is initialY plus fontSize times FONT_TITLE_KOREAN_Y_CHANGE. A size of 40
			// with a constant of 0.1 gives a shift of 4. The two-argument Vector3 sets z to 0.
			my_label.material = myMaterial;
			// Change font style
			if (Bold) {
				my_label.fontStyle = FontStyle.Bold;
			} else {
				my_label.fontStyle = FontStyle.Normal;
			}
			// Change Y position, acording to new font position
			my_label.transform.localPosition = new Vector3(my_label.transform.localPosition.x , 
			                                               initialY + (my_label.fontSize * MyGameConstants.FONT_TITLE_KOREAN_Y_CHANGE)
			                                               );
		} else {
			// Change TrueTypeFont and material
			Font myFont = Resources.Load(MyGameConstants.FONT_TITLE_LATIN, typeof(Font)) as Font;
			Material myMaterial = Resources.Load(MyGameConstants.FONT_TITLE_LATIN + "/Font Material", typeof(Material)) as Material;
			my_label.trueTypeFont = myFont;
			// Y is reset to the captured value, so a label that switches back from Korean ends
			// where it started.
			my_label.material = myMaterial;
			// Change font style
			if (Bold) {
				my_label.fontStyle = FontStyle.Bold;
			} else {
				my_label.fontStyle = FontStyle.Normal;
			}
			// Return to initial Y position
			my_label.transform.localPosition = new Vector3(my_label.transform.localPosition.x , initialY);
		}
	}
	
	void OnLocalize () {
		OnEnable();
	}
}
