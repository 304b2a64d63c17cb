/*
 * Shows account responses. Login text becomes a short Android toast, only when running on Android,
 * and does nothing elsewhere. Sign-up text goes to a MobileNativeMessage, and HideSignUpResponse
 * deactivates the sign-up prompt.
 */
using DeadMosquito.AndroidGoodies;
using UnityEngine.UI;
using UnityEngine;

public class ResponseHolder : MonoBehaviour {
	
	[SerializeField]
	private GameObject _signUpResponsePrompt;

	[SerializeField]
	private Text _signupResponseLabel;


	public void DisplayLoginResponse (string response) {
		if (Application.platform == RuntimePlatform.Android)
			AGUIMisc.ShowToast (response, AGUIMisc.ToastLength.Short);

	}
	
	public void DisplaySignUpResponse (string response) {
		new MobileNativeMessage (string.Empty, response);
	}

	public void HideSignUpResponse () {
		_signUpResponsePrompt.SetActive (false);
	}
}
