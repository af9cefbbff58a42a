/*
 * Plays the end-category sound; category coins are paid only when the check, made before the save,
 * finds the category unsolved.
 */
using UnityEngine;

public class MyEndCategoryDialogBoxManager : MyEndDialogBoxManager
{
	protected override void SaveSolved () {
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundEndCategory ();
		if (!QuestionManager.VerifyIfSolvedCategoryFromDB ()) {
			GiveCoins (MyGameConstants.COIN_SOLVE_CATEGORY);
		}
		QuestionManager.SaveNewSolvedCategoryToDB ();
	}
}
