/*
 * Data for one game row. Enumerating it yields nothing, and a null endgame_scenario means the game
 * is not finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScheduleGameData : IEnumerable 
{
	public string time;
	public string team1;
	public string team2;
	public string endgame_scenario;
	public int game_number;

	public int team1_image_number;
	public int team2_image_number;

	public int team1_final_score;
	public int team2_final_score;

	public IEnumerator GetEnumerator ()
	{
		// Ends at once, so a foreach over a game visits nothing.
		yield break;
	}
}
