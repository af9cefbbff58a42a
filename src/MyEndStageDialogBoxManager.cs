/*
 * Plays the end-stage sound; checking before saving pays stage coins only for a stage not yet
 * solved.
 */
using UnityEngine;

public class MyEndStageDialogBoxManager : MyEndDialogBoxManager
{
	protected override void SaveSolved () {
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundEndStage ();
		if (!QuestionManager.VerifyIfSolvedStageFromDB ()) {
			GiveCoins (MyGameConstants.COIN_SOLVE_STAGE);
		}
		QuestionManager.SaveNewSolvedStageToDB ();
	}
}
