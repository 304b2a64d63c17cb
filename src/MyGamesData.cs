using System.Collections.Generic;

/// <summary>
/// One page of the user's contest entries, as APIManager reads it from the server.
/// </summary>
public class MyGamesData
{
	public int _currentPage;
	public int _totalPages;
	public List<Game> _games = new List<Game>();

	public class Game
	{
		public int _number;
		public string _date;
		public string _comment;
		public string _status;
		public int _winnings;
		public int _entryFee;
		public int _seriesGroupId;
		public int _seriesId;
		public int _seriesStageId;
		public string _detail;
		public int _gameId;
	}
}
