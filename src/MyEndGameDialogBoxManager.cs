/*
 * Plays the end-game sound and saves the game as solved, paying no coins.
 */
using UnityEngine;

public class MyEndGameDialogBoxManager : MyEndDialogBoxManager
{
	protected override void SaveSolved () {
		GameObject.Find ("SoundManager").GetComponent<MySoundManager> ().PlaySoundEndGame ();
		QuestionManager.SaveNewSolvedGameToDB ();
	}
}
