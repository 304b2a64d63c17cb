using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the user's contest entries; its buttons reopen the entry's lineup or list the
/// contest's contestants.
/// </summary>
public class MyGamesItem : MonoBehaviour
{
	[SerializeField]
	private Text _number = null;

	[SerializeField]
	private Text _date = null;

	[SerializeField]
	private Text _comment = null;

	[SerializeField]
	private Text _status = null;

	[SerializeField]
	private Text _winnings = null;

	[SerializeField]
	private Text _entryFee = null;

	private MyGamesData.Game _game;

	public void SetGameInfo(MyGamesData.Game game)
	{
		_game = game;
		_number.text = game._number.ToString ();
		_date.text = game._date;
		_comment.text = game._comment;
		_status.text = game._status;
		_winnings.text = game._winnings.ToString ("N0");
		_entryFee.text = game._entryFee.ToString ("N0");
	}

	public void ModifyGame()
	{
		APIManager.Singleton.DisplayMyGamesDetail (_game._gameId);
	}

	public void ViewGame()
	{
		APIManager.Singleton.DisplayGameContestants (_game._seriesGroupId, _game._seriesStageId);
	}
}
