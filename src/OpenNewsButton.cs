/*
 * Stores a link and a layout height from SetInfo; OpenURL opens the stored link through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenNewsButton : MonoBehaviour 
{
	private string _url;
	public string URL { get { return _url; } }

	public void SetInfo(string url, float elemSize)
	{
		_url = url;
		var layoutElement = GetComponent<LayoutElement> ();
		layoutElement.minHeight = elemSize;
	}

	public void OpenURL()
	{
		Application.OpenURL (_url);
	}
}
