/*
 * Fills the stage screen with one button per stage of the saved category each time it is enabled.
 * For each stage it reads the level count and the solved count from the database, then sets the
 * button's label, progress bar, progress text and solved mark. The order in OnEnable matters: the
 * top-bar text and scroll reset come first, then old buttons are destroyed before new ones are
 * cloned. A click saves the stage and opens the level screen, which reads that stage back.
 */
using UnityEngine;

public class MyChooseStageManager : MonoBehaviour {
	
	public UILabel CoinLabel;
	public UILabel CategoryLabel;
	public UILabel LevelLabel;
	public GameObject StageButton_Prefab;
	
	void OnEnable() 
	{
		RefreshTopBarText();
		GameObject tempGO = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview");
		// The scroll bar and grid are found by their scene paths, so renaming Scrollview or Grid
		// breaks this screen.
		tempGO.GetComponent<UIScrollBar>().value = 0;
		DestroyStageButtons();
		LoadStageButtons();
	}
	
	void RefreshTopBarText()
	{
		CategoryLabel.text = Localization.Get("AppName");
		LevelLabel.text = Localization.Get("ChooseStage");
		CoinLabel.text =  MyPlayerPrefsManager.loadCoin().ToString();
	}
	
	void DestroyStageButtons()
	{
		GameObject currentParent = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		
		while (currentParent.transform.childCount > 0)
		{
			NGUITools.Destroy(currentParent.transform.GetChild(0).gameObject);
		}
	}
	
	void LoadStageButtons()
	{
		GameObject currentParent = GameObject.Find("/UI Root/Camera/ChooseStageScreen/Scrollview/Grid");
		int category = MyPlayerPrefsManager.loadCategoryToPlay();
		int numberOfStages = MyDatabaseManager.LoadNumberOfStagesFromDB(category);
		
		for(int stage=1; stage<=numberOfStages; stage++)
		{
			//Load number of levels in stage and the solved ones
			int numberOfLevels = MyDatabaseManager.LoadNumberOfLevelsFromDB(category, stage);
			int solvedLevels = MyDatabaseManager.GetNumberOfSolvedLevelFromDB(category, stage);
			
			GameObject newButton = NGUITools.AddChild(currentParent, StageButton_Prefab);
			// The name encodes the stage number, and StageButtonOnClick subtracts the prefix back
			// out.
			newButton.name = (MyGameConstants.PREFIX_STAGE_BUTTON_ID + stage).ToString();
			MyStageButtonManager stageButton = newButton.GetComponent<MyStageButtonManager>();
			stageButton.StageText = Localization.Get("Stage") + " " + stage.ToString();
			// The float casts avoid integer division; for example, 3 solved of 12 levels gives
			// 0.25 and the text 3/12, while int division would give 0. Solved holds once every
			// level is solved.
			stageButton.StageProgressValue = (float)solvedLevels / (float)numberOfLevels;
			stageButton.StageProgressBarText = solvedLevels.ToString() + "/" + numberOfLevels.ToString();
			stageButton.Solved = solvedLevels >= numberOfLevels;
			UIEventListener.Get(newButton).onClick = StageButtonOnClick;
		}
		currentParent.GetComponent<UIGrid>().Reposition();
	}
	
	void StageButtonOnClick(GameObject ReceivedGO)
	{
		// The stage number is the button name less PREFIX_STAGE_BUTTON_ID; e.g. "5002" plays stage 2.
		int tempStageToPlay = int.Parse(ReceivedGO.name) - MyGameConstants.PREFIX_STAGE_BUTTON_ID;
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		MyPlayerPrefsManager.saveStageToPlay(tempStageToPlay);
		// After the stage is saved, the level screen opens and reads it back through
		// loadStageToPlay.
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenSpecificScreen(MyScreensEnum.ChooseLevelScreen);
	}
}
