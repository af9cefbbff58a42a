/*
 * Builds and runs the language picker dialog. Each time the dialog is enabled, it empties the grid
 * found at a fixed scene path and creates one button per language prefab. It wires each new button
 * to a handler, repositions the grid and scrolls back to the start. A language handler plays the
 * click sound, sets the NGUI Localization language, saves the choice through MyPlayerPrefsManager
 * and asks MyScreensLoader to go back. The close button does the same without changing the
 * language. A shared clickDisabled flag lets only the first click after each enable take effect.
 */
using UnityEngine;

public class MySelectLanguageDialogBoxManager : MonoBehaviour 
{
	public GameObject CloseButton;
	public GameObject EnglishButton_Prefab;
	public GameObject SpanishButton_Prefab;
	public GameObject KoreanButton_Prefab;
	public GameObject PortugueseButton_Prefab;
	public GameObject GermanButton_Prefab;
	public GameObject FrenchButton_Prefab;
	public GameObject ItalianButton_Prefab;
	
	/// <summary>
	/// Guards every click handler: Awake sets it, OnEnable clears it, and the first handler that
	/// passes the guard sets it again, so every later click is ignored until the dialog is enabled
	/// again.
	/// </summary>
	private bool clickDisabled;
	
	void Awake() 
	{
		clickDisabled = true;
		if (CloseButton != null) 
		{
			// Wired once here, unlike the language buttons, which are destroyed and recreated on
			// every enable.
			UIEventListener.Get(CloseButton).onClick = CloseButtonOnClick;
		}
	}
	
	void OnEnable()
	{
		clickDisabled = false;
		// Destroying before loading keeps the grid at exactly seven buttons, however many times
		// the dialog is reopened.
		DestroyLanguageButtons();
		LoadLanguageButtons();
	}
	
	void DestroyLanguageButtons()
    {
		// Found by its absolute hierarchy path, so renaming or moving any object on this path
		// makes Find return null and the next line throw.
		GameObject currentParent = GameObject.Find("/UI Root/Camera/SelectLanguageDialogBox/Scrollview/Grid");
		
		// The loop ends only when childCount reaches zero, so it relies on each destroy taking
		// child 0 out of the parent straight away.
		while (currentParent.transform.childCount > 0)
		{
		    NGUITools.Destroy(currentParent.transform.GetChild(0).gameObject);
		}
		currentParent.GetComponent<UIGrid>().Reposition();
    }
	
	void LoadLanguageButtons()
    {
		GameObject currentParent = GameObject.Find("/UI Root/Camera/SelectLanguageDialogBox/Scrollview/Grid");
		
		// AddChild instantiates the prefab as a grid child, and the handler is attached to that
		// new instance; assigning onClick replaces any delegate it already had.
		GameObject newButton = NGUITools.AddChild(currentParent, EnglishButton_Prefab);
		UIEventListener.Get(newButton).onClick = EnglishButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, SpanishButton_Prefab);
		UIEventListener.Get(newButton).onClick = SpanishButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, KoreanButton_Prefab);
		UIEventListener.Get(newButton).onClick = KoreanButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, PortugueseButton_Prefab);
		UIEventListener.Get(newButton).onClick = PortugueseButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, GermanButton_Prefab);
		UIEventListener.Get(newButton).onClick = GermanButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, FrenchButton_Prefab);
		UIEventListener.Get(newButton).onClick = FrenchButtonOnClick;
		
		newButton = NGUITools.AddChild(currentParent, ItalianButton_Prefab);
		UIEventListener.Get(newButton).onClick = ItalianButtonOnClick;
		
		// Lays the seven new children out in grid cells once they all exist.
		currentParent.GetComponent<UIGrid>().Reposition();
		
		GameObject scrollView = GameObject.Find("/UI Root/Camera/SelectLanguageDialogBox/Scrollview");
		// Setting the scroll bar to 0 makes a reopened dialog show the start of the list instead
		// of the last scroll position.
		scrollView.GetComponent<UIScrollBar>().value = 0;
    }
	
	/**************** method onClick Buttons ****************************/
	void EnglishButtonOnClick(GameObject go)
	{
		// Returns at once if another handler has already acted since the last enable.
		if(clickDisabled) return;
		clickDisabled = true;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		// Sets the active localization, then saves the same name so it can be restored later; the
		// other six language handlers follow this same order with their own name.
		Localization.language = "English";
		MyPlayerPrefsManager.saveLanguage("English");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void SpanishButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "Spanish";
		MyPlayerPrefsManager.saveLanguage("Spanish");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void KoreanButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "Korean";
		MyPlayerPrefsManager.saveLanguage("Korean");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void PortugueseButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "Portuguese";
		MyPlayerPrefsManager.saveLanguage("Portuguese");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void GermanButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "German";
		MyPlayerPrefsManager.saveLanguage("German");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void FrenchButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "French";
		MyPlayerPrefsManager.saveLanguage("French");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void ItalianButtonOnClick(GameObject go)
	{
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		
		Localization.language = "Italian";
		MyPlayerPrefsManager.saveLanguage("Italian");
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	void CloseButtonOnClick(GameObject go)
	{
		// Uses the same guard as the language handlers, so closing and choosing a language can't
		// both call GoBack.
		if(clickDisabled) return;
		clickDisabled = true; 
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
}
