/*
 * Shows account details and runs three account actions: redeeming a code, changing the password
 * and changing the email. Each action needs its fields non-empty, shows the loading overlay, sends
 * the request to APIManager with callbacks and clears its fields at once. Every callback hides the
 * overlay and shows the prompt with a message. A redeem response also asks for account data again,
 * so the shown balances can update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Account data passed to UpdateInfo on this page, the main menu and the loyalty page; each page
/// reads only the fields it shows.
/// </summary>
public class MyAccountInfo
{
	public string _username;
	public string _name;
	public int _balance;
    public string _emailAddress;
    public int _lpBalance;
}
public class MyAccountManager : UIFantasyPage
{
	[SerializeField] private Text _username = default;
	[SerializeField] private Text _name = default;
	[SerializeField] private Text _balance = default;
	[SerializeField] private Text _loyaltyBalance = default;
    [SerializeField] private Text _emailAddress = default;
	[SerializeField] private InputField _redeemInputField = default;
	[SerializeField] private InputField _currentPasswordInputField = default;
	[SerializeField] private InputField _newPasswordInputField = default;
	[SerializeField] private InputField _oldEmailInputField = default;
	[SerializeField] private InputField _newEmailInputField = default;
    [SerializeField] private GameObject _prompt = default;
    [SerializeField] private GameObject _loading = default;
    [SerializeField] private Text _promptText = default;

    void OnEnable()
    {
        if (APIManager.Singleton != null)
        {
            APIManager.Singleton.DisplayAccountInformation();
        }
    }

    public void UpdateInfo(MyAccountInfo accountData)
    {
        // Labels keep the text's own colour, while each value is wrapped in a rich-text colour
        // tag.
        _username.text = "Username:<color=#FFFFFFFF> " + accountData._username + "</color>";
        _name.text = "Name:<color=#FFFFFFFF> " + accountData._name + "</color>";
        // Balances use N0, e.g. 1500 is shown as 1,500 under comma grouping.
        _balance.text = "FP Balance:<color=#FFFFFFFF> " + accountData._balance.ToString("N0") + "</color>";
        _loyaltyBalance.text = "LP Balance:<color=#FFFFFFFF> " + accountData._lpBalance.ToString("N0") + "</color>";
        _emailAddress.text = "Email:<color=#FFFFFFFF> " + accountData._emailAddress + "</color>";
    }

    public void RedeemCode()
    {
        if (!string.IsNullOrEmpty(_redeemInputField.text))
        {
            _loading.SetActive(true);
            APIManager.Singleton.RedeemCode(_redeemInputField.text, RedeemCodeResponse);
            // The text was already passed to the request, so clearing the field here does not
            // change what is sent.
            _redeemInputField.text = string.Empty;
        }
    }

    public void ChangePassword()
    {
        if (!string.IsNullOrEmpty(_currentPasswordInputField.text) && !string.IsNullOrEmpty(_newPasswordInputField.text))
        {
            _loading.SetActive(true);
            // Success, failure and error each have their own callback, and all of them end the
            // loading state.
            APIManager.Singleton.ChangePassword(_currentPasswordInputField.text, _newPasswordInputField.text, OnChangePasswordSuccessful, OnChangePasswordFailed, OnError);
            _currentPasswordInputField.text = string.Empty;
            _newPasswordInputField.text = string.Empty;
        }
    }

    public void ChangeEmail()
    {
        if (!string.IsNullOrEmpty(_oldEmailInputField.text) && !string.IsNullOrEmpty(_newEmailInputField.text))
        {
            _loading.SetActive(true);
            APIManager.Singleton.ChangeEmail(_oldEmailInputField.text, _newEmailInputField.text, OnChangeEmailSuccessful, OnChangeEmailFailed, OnError);
            _oldEmailInputField.text = string.Empty;
            _newEmailInputField.text = string.Empty;
        }
    }

    public void OnChangePasswordSuccessful()
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = "Password successfully changed.";
    }

    public void OnChangePasswordFailed()
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = "Change password failed.";
    }

    public void OnChangeEmailSuccessful()
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = "Email Address successfully changed.";
    }

    public void OnChangeEmailFailed()
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = "Change Email Address failed.";
    }

    /// <summary>
    /// Shared by both change requests as their error callback.
    /// </summary>
    public void OnError()
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = "Error. Please try again later.";
    }

    public void RedeemCodeResponse(string response)
    {
        _loading.SetActive(false);
        _prompt.SetActive(true);
        _promptText.text = response;
        // A redeemed code can change the balances, so account data is requested again.
        APIManager.Singleton.DisplayAccountInformation();
    }
}
