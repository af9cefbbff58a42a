/*
 * Refills the in-app ad screen each time it becomes active. It first clears the grid found at a
 * fixed scene path. If the device reports a network, it posts the platform and current language to
 * a server, then builds one button for each four-field record in the '|'-separated reply. With no
 * network, or when the request returns an error, it shows the check-internet label instead.
 * Clicking an ad button opens the URL stored on that button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyInAppAdManager : MonoBehaviour {
	public GameObject LblAdOrder_Prefab;
	public GameObject lbl_verifyInternet;
	public GameObject lbl_loading;
	public GameObject BackButton;

	void Awake (){
		if(BackButton != null){
			UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
		}
	}

	void OnEnable () {
		// Destroy actual adButtons in screen
		DestroyInAppAdButtons ();

		if (IsThereInternetConnection ()) {
			// Hide message about turning on internet connection
			lbl_verifyInternet.SetActive (false);
			// Show loading label
			lbl_loading.SetActive (true);
			// The loading label stays visible until this coroutine's request returns and hides it.
			StartCoroutine (loadAdsNew ());
		} else {
			// Show message about turning on internet connection
			lbl_verifyInternet.SetActive (true);
			// Hide loading label
			lbl_loading.SetActive (false);
		}
	}

	/// <summary>
	/// On resuming from pause the grid is cleared and the reachability check runs again, so the
	/// list follows the network state after resume.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (!pause) {
			OnEnable();
		}
	}

	private void DestroyInAppAdButtons(){
		GameObject grid = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");
		// The loop removes index 0 until childCount reaches zero, so it depends on each destroy
		// lowering the count.
		while (grid.transform.childCount > 0) {
			NGUITools.Destroy (grid.transform.GetChild (0).gameObject);
		}
		grid.GetComponent<UIGrid> ().Reposition ();
	}

	private void BackButtonOnClick(GameObject receivedObj){
		// Play Sound
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		// Then, go back
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}

	private IEnumerator loadAdsNew(){
		WWWForm form = new WWWForm();
		form.AddField("platform", MyGameConstants.IN_APP_AD_PLATFORM);
		form.AddField("language", Localization.language);
		WWW InAppAdData = new WWW("http://dratavan.com/in_app_ad.php", form);
		
		yield return InAppAdData;
		// Hide loading label
		lbl_loading.SetActive (false);

		if (InAppAdData.error != null) {
			Debug.Log(InAppAdData.error);
			// Show message about turning on internet connection
			lbl_verifyInternet.SetActive (true);
		}else{
			showAd(InAppAdData.text);
		}
	}

	private void showAd(string adString){
		GameObject grid = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");

		string[] ads = adString.Split('|');
		// Fields are read in groups of four: name, description, icon, URL. A reply of 9 fields
		// gives 9/4 = 2 buttons and the ninth field is ignored. An empty reply splits into one
		// empty field and builds no buttons.
		for(int i = 0; i < ads.Length/4; i++){
			var obj = NGUITools.AddChild(grid, LblAdOrder_Prefab);
			obj.name = (MyGameConstants.PREFIX_IN_APP_AD_ID + i).ToString();
			MyInAppAdButtonManager adButton = obj.GetComponent<MyInAppAdButtonManager>();

			adButton.appOrder = (i + 1).ToString();
			adButton.appName = ads[ (4*i) ];
			// Any '<br>' in the description becomes a real line break in the label.
			adButton.appDescription = ads[ (4*i) + 1].Replace("<br>","\n");
			adButton.appIcon = ads[ (4*i) + 2];
			adButton.appURL = ads[ (4*i) + 3];
			
			UIEventListener.Get (obj).onClick = AdButtonOnClick;
		}
		
		grid.GetComponent<UIGrid>().Reposition ();

		GameObject scrollview = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview");
		// The scroll bar is set to 0 after the grid is rebuilt, so the new list starts from that
		// end.
		scrollview.GetComponent<UIScrollBar> ().value = 0;
	}

	// OnClick method
	private void AdButtonOnClick(GameObject ReceivedGO){
		// Play Sound
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		// Open URL
		Application.OpenURL (ReceivedGO.GetComponent<MyInAppAdButtonManager> ().appURL);
	}

	// Check if there is internet connection
	private bool IsThereInternetConnection(){
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			return true;
		} else {
			return false;
		}
	}
}
