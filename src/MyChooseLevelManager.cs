/*
 * Fills the level screen with one button per level each time it is enabled. It first rewrites the
 * shared top-bar labels and resets the scroll bar, then clears the grid and clones the level
 * template once for each level of the saved category and stage, marking each button solved from
 * the database. A click turns the button's name back into a level number, saves it and opens the
 * play screen.
 */
using UnityEngine;

public class MyChooseLevelManager : MonoBehaviour {
	
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	public GameObject LevelButton_Prefab;
	
	void OnEnable() 
	{
		RefreshTopBarText();
		GameObject tempGO = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview");
		// Setting the scroll bar to 0 resets the scroll position every time the screen opens.
		tempGO.GetComponent<UIScrollBar>().value = 0;
		DestroyLevelButtons();
		LoadLevelButtons();
	}
	
	void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseLevel");
		CoinLabel.text =  MyPlayerPrefsManager.loadCoin().ToString();
	}
	
	void DestroyLevelButtons()
	{
		GameObject currentParent = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		
		// The loop ends because NGUITools.Destroy detaches each child from its parent at once;
		// without that, childCount would not drop within the call.
		while (currentParent.transform.childCount > 0)
		{
			NGUITools.Destroy(currentParent.transform.GetChild(0).gameObject);
		}
	}
	
	void LoadLevelButtons()
	{
		GameObject currentParent = GameObject.Find("/UI Root/Camera/ChooseLevelScreen/Scrollview/Grid");
		int category = MyPlayerPrefsManager.loadCategoryToPlay();
		int stage = MyPlayerPrefsManager.loadStageToPlay();
		int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(category, stage);
		
		for(int level=1; level<=numberOfLevels; level++)
		{
			GameObject newButton = NGUITools.AddChild(currentParent, LevelButton_Prefab);
			newButton.name = (MyGameConstants.PREFIX_LEVEL_BUTTON_ID + level).ToString();
			MyLevelButtonManager levelButton = newButton.GetComponent<MyLevelButtonManager>();
			levelButton.LevelText = level.ToString();
			levelButton.IsSolvedLevel = MyDatabaseManager.VerifyIfSolvedLevelFromDB(category, stage, level);
			// Every button gets the same handler; only its name tells the levels apart.
			UIEventListener.Get(newButton).onClick = LevelButtonOnClick;
		}
		// Reposition lays out the new buttons; when the database reports no levels, the loop adds
		// nothing and the grid stays empty.
		currentParent.GetComponent<UIGrid>().Reposition();
	}
	
	void LevelButtonOnClick(GameObject ReceivedGO)
	{
		// The level number is the button name less PREFIX_LEVEL_BUTTON_ID; e.g. "6002" plays level 2.
		int tempLevelToPlay = int.Parse(ReceivedGO.name) - MyGameConstants.PREFIX_LEVEL_BUTTON_ID;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveLevelToPlay(tempLevelToPlay);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.PlayScreen);
	}
}
