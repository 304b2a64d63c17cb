using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewarded video through AdColony. Only the Android app and zone IDs are used, even on iOS.
/// </summary>
public class AdColonyV4VC : MonoBehaviour 
{
	/// <summary>
	/// The prompt.
	/// </summary>
	[SerializeField]
	private GameObject _prompt = null;

	/// <summary>
	/// The prompt text.
	/// </summary>
	[SerializeField]
	private Text _promptText = null;

	/// <summary>
	/// Android App ID.
	/// </summary>
	[SerializeField]
	private string _androidAppID = "YOUR_ADCOLONY_ANDROID_APP_ID";

	/// <summary>
	/// Android zone identifier.
	/// </summary>
	[SerializeField]
	private string _androidZoneID = "YOUR_ADCOLONY_ANDROID_ZONE_ID";

	/// <summary>
	/// iOS App ID.
	/// </summary>
	[SerializeField]
	private string _iOSAppID = "YOUR_ADCOLONY_IOS_APP_ID";

	/// <summary>
	/// iOS Zone ID.
	/// </summary>
	[SerializeField]
	private string _iOSZoneID = "YOUR_ADCOLONY_IOS_ZONE_ID";

	private void Awake()
	{
		Initialize();
	}

	public void Initialize() 
	{
		// Callbacks are assigned before Configure so no result raised during setup is missed.
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.Configure ("version:2.2,store:google", _androidAppID, new string[] { _androidZoneID });
	}
	
	/// <summary>
	/// prePopup chooses OfferV4VC over ShowV4VC; postPopup is passed straight on to AdColony.
	/// </summary>
	public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
	{
		//If a video ad is available to show...
		if (AdColony.IsV4VCAvailable (zoneID)) 
		{
			Debug.Log ("Play AdColony V4VC Ad");

			if (prePopup)
				AdColony.OfferV4VC(postPopup, zoneID);
			else
				AdColony.ShowV4VC (postPopup, zoneID);
		} 
		else 
		{
			// The same message covers both no fill and a reached daily limit, since
			// IsV4VCAvailable does not tell them apart.
			_promptText.text = "Either there are currently no videos available or you have reached your daily limit.\nPlease try again later. Thank you!";
			_prompt.SetActive (true);
		}
	}
	
	private void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log ("On Video Finished");
	}
	
	private void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			_promptText.text = "You successfully received\n" + amount + " Fantasy Points!";
			_prompt.SetActive (true);
			// The account is refreshed once the funds are added.
			APIManager.Singleton.AddFunds (amount);
			SoundManager.Instance.PlayPointsReceivedSound ();
		}
	}	

	public void PlayV4VC()
	{
		PlayV4VCAd (_androidZoneID, true, false);
	}
}
