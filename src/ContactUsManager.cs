using UnityEngine;
using UnityEngine.UI;

public class ContactUsManager : UIFantasyPage {

	[SerializeField]
	private InputField _nameInputField;

	[SerializeField]
	private InputField _emailAddressInputField;
	
	[SerializeField]
	private InputField _commentInputField;

	[SerializeField]
	private GameObject _prompt;
	
	/// <summary>
	/// Nothing is sent while a field is empty. The inputs are cleared and the prompt shown only
	/// when the API invokes the callback.
	/// </summary>
	public void SendComment () {
		if (IsEmpty (_nameInputField.text) || IsEmpty (_emailAddressInputField.text) || IsEmpty (_commentInputField.text))
			return;

		var contactData = new ContactUsData ();
		contactData._name = _nameInputField.text;
		contactData._emailAddress = _emailAddressInputField.text;
		contactData._comment = _commentInputField.text;

		APIManager.Singleton.SendComment (contactData, new EventCallBack(ClearInputFields));
	}

	private bool IsEmpty (string val) {
		return string.IsNullOrEmpty (val);
	}

	public void ClearInputFields () {
		_prompt.SetActive (true);
		_nameInputField.text = string.Empty;
		_emailAddressInputField.text = string.Empty;
		_commentInputField.text = string.Empty;
	}
}
