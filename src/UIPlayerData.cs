/*
 * A serializable player record of profile and stat fields, ordered by last name through CompareTo.
 */
using System;

[Serializable]
public class UIPlayerData : IComparable {
	public int image_number;
	public int team_image_number;
	public int number;
	public int draftyear;
	public int overall_ranking;
	public float points;
	public float rebounds;
	public float assist;
	public string lastname;
	public string firstname;
	public string team;
	public string position;
	public string height;
	public string weight;
	public string birthdate;
	public string birthplace;
	public string school;
	public string overall_ranking_team;

	public int CompareTo(object obj)
	{
		// A null argument sorts before this record, and a non-record argument throws. Otherwise
		// the order is the string comparison of the last names.
		if (obj == null) return 1;

		UIPlayerData data = obj as UIPlayerData;
		if (data != null)
			return this.lastname.CompareTo(data.lastname);
		else
			throw new ArgumentException("Object is not a Player Data");
	}
}
