/// <summary>
/// Serializable name, email and comment that ContactUsManager sends through APIManager.SendComment.
/// </summary>
[System.Serializable]
public class ContactUsData {
	public string _name;
	public string _emailAddress;
	public string _comment;
}
