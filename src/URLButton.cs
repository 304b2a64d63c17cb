using UnityEngine;

/// <summary>
/// Opens the URL set in the Inspector when bound to a button click.
/// </summary>
public class URLButton : MonoBehaviour 
{
	/// <summary>
	/// The URL to display.
	/// </summary>
	[SerializeField]
	private string _url = string.Empty;

	/// <summary>
	/// Opens the UR.
	/// </summary>
	public void OpenURL()
	{
		Application.OpenURL (_url);
	}
}
