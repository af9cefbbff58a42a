/*
 * Holds the game's audio clips and plays each one on request through this object's AudioSource.
 * Other scripts find the object named SoundManager and call the matching Play method. PlayOneShot
 * lets several clips overlap on the one source without cutting each other off.
 */
using UnityEngine;

/// <summary>
/// Makes Unity add an AudioSource alongside this component, so every Play method has a source to
/// play through.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class MySoundManager : MonoBehaviour 
{
	//UI sounds
	public AudioClip SoundClick;
	public AudioClip SoundStartClick;

	//Game sounds
	public AudioClip SoundLetterAdd;
	public AudioClip SoundLetterRemove;

	//Hint sounds
	public AudioClip SoundShowLetterHint;
	public AudioClip SoundRemoveLetterHint;
	public AudioClip SoundWrongAnswer;
	public AudioClip SoundDailyFreeCoin;

	//Reward sounds
	public AudioClip SoundEndLevel;
	public AudioClip SoundCoinDrop;
	public AudioClip SoundEndStage;
	public AudioClip SoundEndCategory;
	public AudioClip SoundEndGame;
	public AudioClip SoundBalloonExplosion;
	public AudioClip Falling;

	public void PlaySoundFalling()
	{
		// audio is Unity's legacy shortcut property for the AudioSource on this same object.
		audio.PlayOneShot(Falling);
	}
	
	public void PlaySoundBalloonExplosion()
	{
		audio.PlayOneShot(SoundBalloonExplosion);
	}
	
	public void PlaySoundClick() 
	{
		audio.PlayOneShot (SoundClick);
	}
	
	public void PlaySoundStartClick()
	{
		audio.PlayOneShot(SoundStartClick);
	}

  	public void PlaySoundLetterAdd()
	{
		audio.PlayOneShot (SoundLetterAdd);
	}
	
	public void PlaySoundLetterRemove()
	{
		audio.PlayOneShot (SoundLetterRemove);
	}
	
	public void PlaySoundShowLetterHint()
	{
		audio.PlayOneShot (SoundShowLetterHint);
	}
	
	public void PlaySoundRemoveLetterHint()
	{
		audio.PlayOneShot (SoundRemoveLetterHint);
	}
	
	public void PlaySoundWrongAnswer()
	{
		audio.PlayOneShot(SoundWrongAnswer);
	}

	public void PlaySoundDailyFreeCoin()
	{
		audio.PlayOneShot (SoundDailyFreeCoin);
	}

	public void PlaySoundEndLevel()
	{
		audio.PlayOneShot (SoundEndLevel);
	}
	
	public void PlaySoundCoinDrop()
	{
		audio.PlayOneShot (SoundCoinDrop);
	}
	
	public void PlaySoundEndStage()
	{
		audio.PlayOneShot (SoundEndStage);
	}
	
	public void PlaySoundEndCategory()
	{
		audio.PlayOneShot (SoundEndCategory);
	}
	
	public void PlaySoundEndGame()
	{
		audio.PlayOneShot (SoundEndGame);
	}
}
