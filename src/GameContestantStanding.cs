using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One per-question row in a contestant's standings; the position column shows the question text,
/// not a rank.
/// </summary>
public class GameContestantStanding : MonoBehaviour 
{
	/// <summary>
	/// The standing position.
	/// </summary>
	[SerializeField]
	private Text _position = null;

	/// <summary>
	/// The standing name.
	/// </summary>
	[SerializeField]
	private Text _name = null;

	/// <summary>
	/// The standing points.
	/// </summary>
	[SerializeField]
	private Text _points = null;

	/// <summary>
	/// Sets the standings info.
	/// </summary>
	/// <param name="gameStandingData">Game standing data.</param>
	public void SetStandingsInfo(GameContestantStandingsData gameStandingData)
	{
		_position.text = gameStandingData._question;
		_name.text = gameStandingData._optionName;
		_points.text = gameStandingData._points.ToString();
	}
}
