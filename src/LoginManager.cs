/*
 * Handles the login page. It sends typed credentials or an automatic login to APIManager, moves
 * the login layout while a field is being edited, and sends forgot-account requests by email
 * address. The forgot-account flow shows a loading panel on sending, and OnForgotAccount swaps it
 * for a response panel showing the returned text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountData
{
    public string _loggedInUsername;
    public string _loggedInToken;
}

/// <summary>
/// Credentials copied from the two input fields for one login request.
/// </summary>
public class LoginData
{
    public string _username;
    public string _password;
}

public class LoginManager : UIFantasyPage
{
	[SerializeField] private InputField _usernameInputField = default;
    [SerializeField] private InputField _passwordInputField = default;
    [SerializeField] private RectTransform _loginFields = default;
    [SerializeField] private RectTransform _logo = default;
    [SerializeField] private RectTransform _forgotAccountButton = default;
    [SerializeField] private bool _loginAuto = default;
	[SerializeField] private InputField _emailAddressInputField = default;
	[SerializeField] private GameObject _forgotAccountPanel = default;
	[SerializeField] private Text _forgotAccountResponseText = default;
	[SerializeField] private GameObject _loadingPanel = default;

    /// <summary>
	/// Processes the login of the account
	/// </summary>
	public void LogInAccount()
	{   
        // When the inspector flag is set the fields are ignored entirely; otherwise both must be
        // non-empty, or nothing is sent.
        if (_loginAuto)
        {
            APIManager.Singleton.LoginAuto();
        }
        
        else if (!string.IsNullOrEmpty(_usernameInputField.text) && !string.IsNullOrEmpty(_passwordInputField.text))
        {
            LoginData loginData = new LoginData();
            loginData._username = _usernameInputField.text;
            loginData._password = _passwordInputField.text;

            // ClearLogin is handed over as a callback, so when the fields get emptied is decided
            // by LoginAccount.
            APIManager.Singleton.LoginAccount(loginData, () => ClearLogin(), null, false, string.Empty, string.Empty, string.Empty);
        }
	}

    public void ClearLogin()
    {
		_usernameInputField.text = string.Empty;
        _passwordInputField.text = string.Empty;
    }

    public void Select()
    {
        // Raises the fields from 0.5–0.7 to 0.6–0.8 of the parent height and narrows the logo to
        // the top fifth; EndEdit restores the resting layout.
        _loginFields.anchorMin = new Vector2(0.0f, 0.6f);
        _loginFields.anchorMax = new Vector2(1.0f, 0.8f);

        _logo.anchorMin = new Vector2(0.0f, 0.8f);
        _logo.anchorMax = new Vector2(1.0f, 1f);
    }

    public void EndEdit()
    {
        _loginFields.anchorMin = new Vector2(0.0f, 0.5f);
        _loginFields.anchorMax = new Vector2(1.0f, 0.7f);

        _logo.anchorMin = new Vector2(0.0f, 0.75f);
        _logo.anchorMax = new Vector2(1.0f, 1f);
    }
	
	public void ForgotAccount()
	{
		if (!string.IsNullOrEmpty(_emailAddressInputField.text))
		{
			APIManager.Singleton.ForgotAccount(_emailAddressInputField.text, OnForgotAccount);
			_emailAddressInputField.text = string.Empty;
			_loadingPanel.SetActive(true);
		}
	}
	
	private void OnForgotAccount(string response)
	{
		_loadingPanel.SetActive(false);
		_forgotAccountPanel.SetActive(true);
		_forgotAccountResponseText.text = response;
	}
}
