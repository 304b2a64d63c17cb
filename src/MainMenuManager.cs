/*
 * Shows the account name and balance in the main menu, asking APIManager for account data each
 * time the page is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : UIFantasyPage
{
    [SerializeField] private Text _accountDetails = default;

    void OnEnable()
    {
        if (APIManager.Singleton != null)
        {
            APIManager.Singleton.DisplayAccountInformation();
        }
    }

    public void UpdateInfo(MyAccountInfo myAccountInfo)
    {
        string pts = " FP";
        // Plural only above 1: 0 and 1 give FP, and 2500 gives 2,500 FPs.
        if (myAccountInfo._balance > 1)
        {
            pts = " FPs";
        }
        _accountDetails.text = "<color=#CF7F00FF>" + myAccountInfo._name + "</color> " + myAccountInfo._balance.ToString("N0") + pts;
    }

    public void ClearAccountDetails()
    {
        _accountDetails.text = string.Empty;
    }
}
