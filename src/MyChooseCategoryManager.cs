using UnityEngine;

/// <summary>
/// Category selection screen with fourteen buttons. On enable it refreshes the coin and title
/// labels, scrolls back to the start and fills each button's progress from database counts. A click
/// stores the chosen category and opens the stage screen.
/// </summary>
public class MyChooseCategoryManager : MonoBehaviour {
	
	
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	public GameObject[] CategoryButton = new GameObject[14];
	
	
	void Awake()
	{
		for(int i=0; i<14; i++)
		{ 
			// The loop assumes all fourteen array slots are assigned in the scene.
			UIEventListener.Get(CategoryButton[i]).onClick = CategoryButtonOnClick;
		}
	}
	

	void OnEnable() 
	{
		RefreshTopBarText();
		// Resets the scroll bar to 0 each time the screen opens.
		GameObject tempGO = GameObject.Find("/UI Root/Camera/ChooseCategoryScreen/Scrollview");
		tempGO.GetComponent<UIScrollBar>().value = 0;
		LoadProgressBarCategoryButtons();
	}
	
	void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseCategory");
		CoinLabel.text =  MyPlayerPrefsManager.loadCoin().ToString();
	}
	
	
	void LoadProgressBarCategoryButtons()
	{
		//Loop through all categories
		int numberOfStages = 0;
		int solvedStages = 0;
		
		// Array index i maps to database category i+1, so categories are numbered 1 to 14.
		for(int i=0;i<14; i++)
		{
			//Load number of levels in category from DB
			numberOfStages = MyDatabaseManager.LoadNumberOfLevelsFromDB(i+1);  
			//Load solved levels
			solvedStages = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(i+1);
			
			
			CategoryButton[i].GetComponent<MyStageButtonManager>().StageText = MyGameConstants.CATEGORY_NAMES[i];
			// For example, 5 solved of 20 levels gives 0.25 and the text "5/20".
			CategoryButton[i].GetComponent<MyStageButtonManager>().StageProgressValue =  (float)solvedStages / (float)numberOfStages;
			CategoryButton[i].GetComponent<MyStageButtonManager>().StageProgressBarText = solvedStages.ToString() + "/" + numberOfStages.ToString();
		}
	}
	
	void CategoryButtonOnClick(GameObject ReceivedGO)
	{
		// The category number is read from the last two characters of the button's name; a name
		// ending in "07" gives 7.
		int tempCategoryToPlay = int.Parse(ReceivedGO.name.Substring(ReceivedGO.name.Length-2,2));
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveCategoryToPlay(tempCategoryToPlay);
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseStageScreen);
	}
}
