/*
 * Each time it is enabled, fills the scroll view with one UIPlayerItem for each player from the
 * parent PlayersPage, ordered by last name. Those rows are destroyed when it is disabled.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * Add this component to the players listing to fill it
 * with every player, sorted by lastname.
 **/
public class UIPlayerListing : UIScrollView {
	[SerializeField]private UIPlayerItem itemPrefab;

	private void OnEnable()
	{
		this.PopulateList();
	}

	private void OnDisable()
	{
		this.CleanList();
	}

	/**
     * Instantiate an item for each player in the listing.
     **/
	private void PopulateList()
	{
		PlayersPage playersPage = transform.parent.GetComponent<PlayersPage>();

		// Removes the rows from any earlier fill first.
		this.CleanList ();

		var players = from o in playersPage.MainScripReferece.Players
			orderby o.lastname
			select o;

		int ctr = 0;
		foreach (UIPlayerData data in players)
		{
			UIPlayerItem playerItem = Instantiate<UIPlayerItem>(itemPrefab);
			playerItem.Data = data;
			// Rows go under the first VerticalLayoutGroup found among the children.
			playerItem.transform.SetParent(this.GetComponentInChildren<VerticalLayoutGroup>().transform);
			playerItem.gameObject.SetActive(true);

			// Rows alternate shades by index: even rows 0.07 grey and odd rows 0.125 grey.
			if((ctr % 2) == 0)
			{
				playerItem.GetComponent<Image>().color = new Color(0.07f,0.07f,0.07f);
			}
			else
			{
				playerItem.GetComponent<Image>().color = new Color(0.125f,0.125f,0.125f);
			}

			ctr++;
		}
	}

	private void CleanList()
	{
		// Only grandchildren that carry UIPlayerItem are destroyed; unused assets are then
		// unloaded.
		foreach (Transform child in transform)
		{
			foreach (Transform theChild in child)
			{
				if (theChild.GetComponent<UIPlayerItem>())
				{
					GameObject.Destroy(theChild.gameObject);
				}
			}
		}
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Sets the first Scrollbar under the page to 1.
	/// </summary>
	private void ResetScrollView()
	{
		PlayersPage playersPage = transform.parent.GetComponent<PlayersPage>();

		playersPage.GetComponentInChildren<Scrollbar>().value = 1f;
	}
}
