/*
 * Wires the shared top bar. The back button plays a click and asks MyScreensLoader to go back, and
 * the coin shop button opens the coin shop dialog. Either button may be left unassigned, in which
 * case it is simply not wired.
 */
using UnityEngine;

public class MyTopBarManager : MonoBehaviour 
{
	public GameObject BackButton;
	public GameObject CoinShopButton;
	
	void Awake() 
	{
		if(BackButton!=null)
		{
			UIEventListener.Get(BackButton).onClick = BackButtonOnClick;				
		}
		if(CoinShopButton!=null)
		{
			UIEventListener.Get(CoinShopButton).onClick = CoinShopButtonOnClick;
		}
	}
	
	void OnEnable()
	{

	}
		
	private void BackButtonOnClick(GameObject receivedObj)
	{		
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	private void CoinShopButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().OpenDialogBox(MyScreensEnum.CoinShopDialogBox);
	}
}
