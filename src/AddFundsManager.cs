/*
 * Shows the account balance. Enabling the page asks APIManager, when its singleton exists, to
 * display account details. The MyAccountInfo overload writes the balance, so 12500 shows as
 * "Balance: 12,500 FP".
 */
using UnityEngine.UI;
using UnityEngine;

public class AddFundsManager : UIFantasyPage {

	[SerializeField]
	private Text _balanceText;

	void OnEnable () {
		UpdateInfo ();
	}

	public void UpdateInfo () {
		 if (APIManager.Singleton != null)
		 	APIManager.Singleton.DisplayAccountInformation ();
	}

	public void UpdateInfo (MyAccountInfo myAccountInfo) {
		_balanceText.text = "Balance: " + myAccountInfo._balance.ToString("N0") + " FP";	
	}

	public void ClearAccountDetails () {
		_balanceText.text = string.Empty;
	}
}
