using UnityEngine;

/// <summary>
/// View game contestant data.
/// </summary>
public class ViewGameContestantData 
{
	/// <summary>
	/// The series question identifier. This is the primary key for each contestants in a particular series. Referred to as Series Question ID.
	/// </summary>
	public int _seriesQuestionId;

	/// <summary>
	/// The contestant's username.
	/// </summary>
	public string _username;

	/// <summary>
	/// The contestant's total points.
	/// </summary>
	public int _points;
}
