/*
 * Drives one level button. Setting LevelText, Image or IsSolvedLevel stores the value and at once
 * updates the first child UILabel, the first child UITexture or the check sprite.
 */
using UnityEngine;

public class MyLevelButtonManager : MonoBehaviour {
	private string _LevelText;
	private string _Image;
	private bool _IsSolvedLevel;
	public UISprite checkImage;

	public string LevelText{
		get{ return _LevelText; }
		set{ 
			_LevelText = value;
			ChangeLevelText();
		}
	}

	public string Image{
		get{ return _Image; }
		set{ 
			_Image = value;
			ChangeImage();
		}
	}

	public bool IsSolvedLevel{
		get{ return _IsSolvedLevel; }
		set{ 
			_IsSolvedLevel = value;
			ChangeIsSolvedLevel();
		}
	}

	private void ChangeLevelText (){
		//	Change Level Button Text
		gameObject.GetComponentInChildren<UILabel>().text = _LevelText;
	}

	private void ChangeIsSolvedLevel (){
		// Sets visibility on check image
		checkImage.enabled = _IsSolvedLevel;
	}

	private void ChangeImage(){
		// Get image
		string path = "Textures/" + _Image;
		// The texture is loaded from Textures/ plus Image under Resources. If no asset exists
		// there, Resources.Load returns null and the button shows no texture.
		Texture2D levelImage = (Texture2D)Resources.Load(path);
		// Replace screen's image
		UITexture my_texture = gameObject.GetComponentInChildren<UITexture>();
		my_texture.mainTexture = levelImage;
	}
}
