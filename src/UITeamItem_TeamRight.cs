/*
 * Right team image that keeps its team data so Tap can open that team's preview.
 */
using UnityEngine;

public class UITeamItem_TeamRight : UIImage 
{
	UITeamData data;

	public UITeamData Data 
	{
		get
		{
			return data;
		}
		set
		{
			data = value;
		}
	}

	public void Tap()
	{
		// Tap needs four ancestors; it shows the first UITeamPreview child of TeamPage and hides
		// this object's great-grandparent.
		TeamPage page = transform.parent.parent.parent.parent.GetComponentInParent<TeamPage>();
		foreach(Transform child in page.transform)
		{
			if(child.GetComponent<UITeamPreview>())
			{
				child.GetComponent<UITeamPreview>().Data = data;
				child.gameObject.SetActive(true);
				transform.parent.parent.parent.gameObject.SetActive(false);
				break;
			}
		}
	}
}
