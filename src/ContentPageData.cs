using UnityEngine;

/// <summary>
/// Title and description of one carousel page.
/// </summary>
public class ContentPageData
{
	/// <summary>
	/// The title of the page.
	/// </summary>
	public string _title;

	/// <summary>
	/// The description of the page.
	/// </summary>
	public string _description;
}
