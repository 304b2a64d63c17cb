using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one carousel page's title and description.
/// </summary>
public class ContentPage : MonoBehaviour 
{
	/// <summary>
	/// The page title.
	/// </summary>
	[SerializeField]
	private Text _title = null;

	/// <summary>
	/// The page description.
	/// </summary>
	[SerializeField]
	private Text _description = null;

	/// <summary>
	/// Sets the page info.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="description">Description.</param>
	public void SetInfo(string title, string description)
	{
		_title.text = title;
		_description.text = description;
	}
}
