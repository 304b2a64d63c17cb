/*
 * One row of the player list. Assigning Data stores the record and at once fills the child team
 * icon and the labels. Tap finds the UIPlayerPreview among the page's children, gives it the
 * record and a page to return to, hides the current view and shows the preview.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIPlayerItem : MonoBehaviour
{
	private UIPlayerData data = new UIPlayerData();

	public UIPlayerData Data
	{
		get { return data; }
		set
		{
			this.data = value;
			this.ApplyData();
		}
	}

	private void ApplyData()
	{
		UIPlayerItem_TeamIcon teamIcon = this.GetComponentInChildren<UIPlayerItem_TeamIcon>();
		// Cuts a 70x40 region from the team thumbnail at 500 pixels per unit, so the texture must
		// be at least that large.
		teamIcon.SetImage(Sprite.Create(Resources.Load("TeamLogos/Thumbnails/" + data.team_image_number) as Texture2D, new Rect(0, 0, 70, 40), new Vector2(0.5f, 0.5f), 500));
		UIPlayerItem_LastnameLabel lastnameLabel = this.GetComponentInChildren<UIPlayerItem_LastnameLabel>();
		lastnameLabel.SetText(data.lastname.ToUpper()+",");
		UIPlayerItem_FirstnameLabel firstnameLabel = this.GetComponentInChildren<UIPlayerItem_FirstnameLabel>();
		firstnameLabel.SetText(data.firstname.ToUpper());
		UIPlayerItem_TPNLabel tpnLabel = this.GetComponentInChildren<UIPlayerItem_TPNLabel>();
		// Team ab, position c and number 7 give "AB / C / #7".
		tpnLabel.SetText(data.team.ToUpper()+" / "+data.position.ToUpper()+" / #"+data.number);
	}

	/**
     * Open player preview.
     **/
	public void Tap()
	{
		UITeamPreview playerPageRoot = GameObject.FindObjectOfType<UITeamPreview>();

		// The page is three levels up, or four when the row is nested one level deeper.
		UIPage teamPage = this.transform.parent.parent.parent.GetComponent<UIPage>();
		if (!teamPage) {
			teamPage = this.transform.parent.parent.parent.parent.GetComponent<UIPage>();
		}

		if (playerPageRoot) {
			playerPageRoot.gameObject.SetActive (false);
		}

		foreach (Transform child in teamPage.transform)
		{
			if (child.GetComponent<UIPlayerPreview>())
			{
				UIPlayerPreview preview = child.GetComponent<UIPlayerPreview>();
				preview.Data = this.Data;

				// If a team preview exists, it becomes the back target. Otherwise the list two
				// levels up becomes the target and is hidden.
				if (playerPageRoot) {
					preview.PreviousSubPage = playerPageRoot.gameObject;
				} else {
					preview.PreviousSubPage = this.transform.parent.parent.gameObject;
					this.transform.parent.parent.gameObject.SetActive (false);
				}

				child.gameObject.SetActive(true);
				break;
			}
		}
	}
}
