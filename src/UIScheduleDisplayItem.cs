/*
 * Fills one schedule game row when Data is assigned. ApplyData walks this item's direct children
 * and their children, finding each part by component type. Logos and the score container sit at
 * the first level; the names, game number, time or result, and scores sit at the second. A game
 * counts as finished when endgame_scenario is not null. In that case the score container is shown,
 * the result replaces the time in yellow, and both final scores are written.
 */
using UnityEngine;
using System;

public class UIScheduleDisplayItem : MonoBehaviour
{
	private UIScheduleGameData data;

	public UIScheduleGameData Data
	{
		get{ return data; }
		set
		{
			data = value;
			ApplyData();
		}
	}
		
	private void ApplyData()
	{
		foreach(Transform row in transform)
		{
			if(row.GetComponent<UIScheduleDisplayItem_Team1Logo>())
			{
				// Logos load from Resources under TeamLogos by number, cut at 262 by 262 pixels at
				// 500 pixels per unit.
				row.GetComponent<UIScheduleDisplayItem_Team1Logo>().SetImage(Sprite.Create(Resources.Load("TeamLogos/"+data.team1_image_number) as Texture2D, new Rect(0,0,262,262), new Vector2(0.5f, 0.5f), 500));
			}

			if(row.GetComponent<UIScheduleDisplayItem_Team2Logo>())
			{
				row.GetComponent<UIScheduleDisplayItem_Team2Logo>().SetImage(Sprite.Create(Resources.Load("TeamLogos/"+data.team2_image_number) as Texture2D, new Rect(0,0,262,262), new Vector2(0.5f, 0.5f), 500));
			}

			bool isEndGame = false;
			// Any non-null value, even an empty string, marks the game as finished.
			if(data.endgame_scenario != null)
			{
				isEndGame =true;
			}

			// The container is only switched on here; for an unfinished game it keeps the prefab's
			// active state.
			if(isEndGame)
			{
				if(row.GetComponent<UIScheduleDisplayItem_ScoreContainer>())
				{
					row.GetComponent<UIScheduleDisplayItem_ScoreContainer>().gameObject.SetActive(isEndGame);
				}
			}
				
			foreach(Transform text in row)
			{
				if(text.GetComponent<UIScheduleDisplayItem_Team1Name>())
				{
					text.GetComponent<UIScheduleDisplayItem_Team1Name>().SetText(data.team1.ToUpper());
				}

				if(text.GetComponent<UIScheduleDisplayItem_Team2Name>())
				{
					text.GetComponent<UIScheduleDisplayItem_Team2Name>().SetText(data.team2.ToUpper());
				}

				if(text.GetComponent<UIScheduleDisplayItem_GameNumber>())
				{
					// game_number counts from zero, so game 0 shows as GAME #1.
					text.GetComponent<UIScheduleDisplayItem_GameNumber>().SetText("GAME #" + (data.game_number + 1));
				}

				if(text.GetComponent<UIScheduleDisplayItem_TimeOrResult>())
				{
					if(isEndGame)
					{
						UIScheduleDisplayItem_TimeOrResult timeOrResult = text.GetComponent<UIScheduleDisplayItem_TimeOrResult>();
						timeOrResult.SetText(data.endgame_scenario.ToUpper());
						timeOrResult.GetComponent<UnityEngine.UI.Text>().color = Color.yellow;
					}
					else
					{
					text.GetComponent<UIScheduleDisplayItem_TimeOrResult>().SetText(data.time.ToUpper());
					}
				}

				if(isEndGame)
				{
					if(text.GetComponent<UIScheduleDisplayItem_Team1Score>())
					{
						text.GetComponent<UIScheduleDisplayItem_Team1Score>().SetText(data.team1_final_score.ToString());
					}

					if(text.GetComponent<UIScheduleDisplayItem_Team2Score>())
					{
						text.GetComponent<UIScheduleDisplayItem_Team2Score>().SetText(data.team2_final_score.ToString());
					}
				}
			}
		}
	}
}
