using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Scroll view holding the schedule rows: for each day a row with its date, place and today label,
/// then one row per game of that day. Rows are built on enable and cleared on disable.
/// </summary>
public class UIScheduleListing : UIScrollView 
{
	[SerializeField]
	private GameObject dayPrefab;

	[SerializeField]
	private UIScheduleDisplayItem itemPrefab;

	private List<GameObject> rows = new List<GameObject>();

	private void OnEnable()
	{
		PopulateList();
	}

	private void OnDisable()
	{
		CleanList();
	}

	void PopulateList()
	{
		SchedulesPage sPage = GetComponentInParent<SchedulesPage>();

		CleanList();

		Transform content = GetComponentInChildren<VerticalLayoutGroup>().transform;

		foreach (UIScheduleData day in sPage.MainScripReferece.Schedules)
		{
			GameObject dayRow = Instantiate(dayPrefab);
			dayRow.GetComponentInChildren<UIScheduleDisplay_DateLabel>().SetText(day.date);
			dayRow.GetComponentInChildren<UIScheduleDisplay_PlaceLabel>().SetText(day.place);
			dayRow.GetComponentInChildren<UIScheduleDisplay_IsTodayLabel>().SetText(IsToday(day.date) ? "TODAY" : string.Empty);
			dayRow.transform.SetParent(content);
			dayRow.SetActive(true);
			rows.Add(dayRow);

			// Games are numbered by their place in the day, from zero.
			int gameNumber = 0;
			foreach (UIScheduleGameData game in day)
			{
				game.game_number = gameNumber++;
				UIScheduleDisplayItem item = Instantiate(itemPrefab);
				item.transform.SetParent(content);
				item.gameObject.SetActive(true);
				item.Data = game;
				rows.Add(item.gameObject);
			}
		}
	}

	private bool IsToday(string date)
	{
		DateTime day;
		return DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out day) && day.Date == DateTime.Today;
	}

	void CleanList()
	{
		foreach (GameObject row in rows)
		{
			Destroy(row);
		}
		rows.Clear();
	}
}
