/*
 * Holds one day's date and place. Enumerating a day yields its games list, so a foreach over a day
 * visits each game in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScheduleData : IEnumerable
{
    public string date;
    public string place;
	public List<UIScheduleGameData> games = new List<UIScheduleGameData>();

	public IEnumerator GetEnumerator ()
	{
		return games.GetEnumerator ();
	}
}
