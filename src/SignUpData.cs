/// <summary>
/// Groups four public string fields with no methods; any field left unassigned stays null.
/// </summary>
public class SignUpData
{
	public string _username;
	public string _password;
	public string _emailAddress;
	public string _fullName;

}
