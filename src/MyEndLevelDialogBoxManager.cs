/*
 * Plays the end-level sound; checking before saving means level coins are paid only once.
 */
using UnityEngine;

public class MyEndLevelDialogBoxManager : MyEndDialogBoxManager
{
	protected override void SaveSolved () {
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundEndLevel ();
		if (!QuestionManager.VerifyIfSolvedLevelFromDB ()) {
			GiveCoins (MyGameConstants.COIN_SOLVE_LEVEL);
		}
		QuestionManager.SaveNewSolvedLevelToDB ();
	}
}
