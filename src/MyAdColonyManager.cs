using UnityEngine;

public class MyAdColonyManager : MonoBehaviour {
	
	public MyVideoAdManager VideoAdManager;
	
	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	//AdColony Initialization
	public void Initialize(){
		AdColony.OnVideoFinished = OnVideoFinished;
    		AdColony.OnV4VCResult = OnV4VCResult;
        	
		AdColony.Configure( /* version */ 	"version:1.00," +
               				/* store:google for Android and store:apple for iOS */ 	"store:google",
			/* Application ID for your app */
				"YOUR_ADCOLONY_APP_ID",
			/* comma separated list of all zone ids */
			 "YOUR_ADCOLONY_ZONE_ID"
				);
  	}
	
	private void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)  
    	{
        	if(AdColony.IsV4VCAvailable(zoneID))
        	{
            		if(prePopup)
                		AdColony.OfferV4VC(postPopup, zoneID);
            		else
                		AdColony.ShowV4VC( postPopup, zoneID);
        	}
        	else
        	{
			// With no rewarded video ready here, the video manager is asked to try another
			// network.
			VideoAdManager.ShowVideo_TryAnother("adcolony");
		}
    	}
	
    	private void OnVideoFinished(bool ad_was_shown) 
    	{
        	Debug.Log("On Video Finished");
    	}

	private void OnV4VCResult(bool success, string name, int amount)
	{  
        	if (success) 
		{
			// Coins are paid only on a successful result; the reward name and amount are ignored.
			VideoAdManager.giveCoinsForPlayingVideo();
        	}
        	else {

		}
	}
	public void PlayVideo() 
	{
				PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID", false, false);		
	}
	
}
