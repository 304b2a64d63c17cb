using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row in the contestant list; keeps its data so a tap can open that contestant's standings.
/// </summary>
public class ViewGameContestant : MonoBehaviour 
{
	/// <summary>
	/// The View Game Manager.
	/// </summary>
	[SerializeField]
	private ViewGameManager _viewGameManager = null;

	/// <summary>
	/// The contestant rank.
	/// </summary>
	[SerializeField]
	private Text _position = null;

	/// <summary>
	/// The contestant username.
	/// </summary>
	[SerializeField]
	private Text _username = null;

	/// <summary>
	/// The contestants points.
	/// </summary>
	[SerializeField]
	private Text _points = null;

	/// <summary>
	/// The contestant info: username and points.
	/// </summary>
	private ViewGameContestantData _currentData;

	/// <summary>
	/// Sets the contestant info.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="contestantData">Contestant data.</param>
	public void SetContestantInfo(int position, ViewGameContestantData contestantData)
	{
		// Kept so DisplayGameStandings can pass the same record on after the row was built.
		_currentData = contestantData;
		_position.text = position.ToString();
		_username.text = contestantData._username;
		_points.text = contestantData._points.ToString();
	}

	/// <summary>
	/// Displaies the game standings.
	/// </summary>
	public void DisplayGameStandings()
	{
		// Only starts a request; page 2 opens when ViewGameManager.DisplayGameStandings is called
		// back with the results.
		_viewGameManager.GetStandingsByContestantInfo(_currentData);
	}
}
