using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sign-up page: sends the typed account details and, once the server has made the account, shows
/// the success prompt and logs the new account in.
/// </summary>
public class SignUpManager : UIFantasyPage {

	[SerializeField]
	private InputField _usernameInputField;

	[SerializeField]
	private InputField _passwordInputField;

	[SerializeField]
	private InputField _emailAddressInputField;

	[SerializeField]
	private InputField _fullNameInputField;

	[SerializeField]
	private GameObject _loginPrompt;

	/// <summary>
	/// Fields are sent as typed, even when empty; the server answers which one is missing.
	/// </summary>
	public void SignUp () {
		var signUpData = new SignUpData ();
		signUpData._username = _usernameInputField.text;
		signUpData._password = _passwordInputField.text;
		signUpData._emailAddress = _emailAddressInputField.text;
		signUpData._fullName = _fullNameInputField.text;

		APIManager.Singleton.SignUpAccount (signUpData);
	}

	public void ClearInputFields () {
		_usernameInputField.text = string.Empty;
		_passwordInputField.text = string.Empty;
		_emailAddressInputField.text = string.Empty;
		_fullNameInputField.text = string.Empty;
	}

	/// <summary>
	/// The prompt stays up for the 3 seconds it announces, then the new account is logged in.
	/// </summary>
	public void DisplayLoginPrompt () {
		_loginPrompt.SetActive (true);
		Invoke ("OnSignUpSuccessful", 3f);
	}

	private void OnSignUpSuccessful () {
		_loginPrompt.SetActive (false);
		APIManager.Singleton.OnSignUpSuccessful ();
	}
}
