/*
 * Shows two teams side by side. Setting Team1Data or Team2Data loads that team's logo from
 * Resources under TeamLogos by image number. It hands the data to the first UITeamItem_TeamLeft or
 * UITeamItem_TeamRight child and sets that child's sprite, cut at 262 by 262. The two sides are
 * set and drawn independently.
 */
using UnityEngine;

public class UITeamItem : MonoBehaviour 
{
	UITeamData team1Data;
	UITeamData team2Data;

	public UITeamData Team1Data
	{	
		set
		{
			team1Data = value;
			ApplyLeftData();
		}
	}

	public UITeamData Team2Data
	{	
		set
		{
			team2Data = value;
			ApplyRightData();
		}
	}

	void ApplyData()
	{
		ApplyLeftData();
		ApplyRightData();
	}

	void ApplyLeftData()
	{
		Texture2D t1 = Resources.Load ("TeamLogos/" + team1Data.image_number) as Texture2D ;
		UITeamItem_TeamLeft item = GetComponentInChildren<UITeamItem_TeamLeft> ();

		//Set data
		item.Data = team1Data;
		item.SetImage (Sprite.Create (t1, new Rect (0, 0, 262, 262), new Vector2 (0.5f, 0.5f), 500));

	}

	void ApplyRightData()
	{
		Texture2D t1 = Resources.Load ("TeamLogos/" + team2Data.image_number) as Texture2D ;
		UITeamItem_TeamRight item = GetComponentInChildren<UITeamItem_TeamRight> ();

		//Set data
		item.Data = team2Data;
		item.SetImage (Sprite.Create (t1, new Rect (0, 0, 262, 262), new Vector2 (0.5f, 0.5f), 500));
	}
}
