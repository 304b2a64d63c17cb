/*
 * Fills a standings row when Data is assigned; the property has no getter. ApplyData finds each
 * part by component type and writes the team thumbnail, the upper-cased name, wins, losses,
 * percentage and streak. A positive streak gets a plus sign, so 3 shows as +3, while -2 and 0 show
 * unchanged.
 */
using UnityEngine;
using System;

public class UIStandingsItem : MonoBehaviour
{
	private UITeamData data;

	public UITeamData Data
	{	
		set
		{
			data = value;
			ApplyData();
		}
	}
		
	private void ApplyData()
	{
		//Set team icon
		Texture2D t1 = Resources.Load ("TeamLogos/Thumbnails/" + data.image_number) as Texture2D ;
		// The thumbnail sprite is cut at 70 by 40 pixels, at 500 pixels per unit.
		GetComponentInChildren<UIStandingsItem_TeamIcon> ().SetImage (Sprite.Create (t1, new Rect (0, 0, 70, 40), new Vector2 (0.5f, 0.5f), 500));

		//Set team name
		GetComponentInChildren<UIStandingsItem_Name> ().SetText (data.name.ToUpper ());

		//Set wins
		GetComponentInChildren<UIStandingsItem_Wins> ().SetText (data.wins.ToString());

		//Set loses
		GetComponentInChildren<UIStandingsItem_Lose> ().SetText (data.loses.ToString());

		//Set percentage
		GetComponentInChildren<UIStandingsItem_Percentage> ().SetText (data.percentage.ToString());
	
		//Set streak
		GetComponentInChildren<UIStandingsItem_Streak> ().SetText ((data.streak > 0 ? "+" : string.Empty) + data.streak.ToString());
	}
}
