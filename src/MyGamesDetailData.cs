using System.Collections.Generic;

/// <summary>
/// One saved entry in full: the contest, its games, its positions and the picked players, as
/// APIManager reads it to reopen the lineup for changes.
/// </summary>
public class MyGamesDetailData
{
	public int _poolID;
	public string _poolName;
	public int _amount;
	public int _prize;
	public int _players;
	public int _seriesID;
	public int _seriesStageID;
	public int _seriesOptionID;
	public int _selectionsID;
	public string _sportName;
	public string _typeName;
	public int _budget;
	public int _finalBudget;
	public int _totalSelections;
	public string _startDate;
	public string _endDate;
	public string _date;
	public string _statusMessage;
	public string _comment;
	public string _status;
	public int _winnings;
	public int _entryFee;
	public string _statusURL;
	public int _categoryID;
	public List<TeamsInMatch> _teamsInMatch = new List<TeamsInMatch>();
	public Questions _questions = new Questions();
	public List<SelectionInMatch> _selectionInMatch = new List<SelectionInMatch>();

	public class TeamsInMatch
	{
		public string _home;
		public string _visit;
	}

	/// <summary>
	/// The question of each position: C, F, G and U.
	/// </summary>
	public class Questions
	{
		public QuestionInfo _questionC;
		public QuestionInfo _questionF;
		public QuestionInfo _questionG;
		public QuestionInfo _questionU;

		public class QuestionInfo
		{
			public int _questionID;
			public int _questionNumberSelection;
		}
	}

	/// <summary>
	/// One picked player: _question is the position's name and the option is the player.
	/// </summary>
	public class SelectionInMatch
	{
		public int _idx;
		public string _question;
		public int _questionID;
		public int _questionNumberSelection;
		public int _questionOptionID;
		public string _questionOptionIDName;
		public int _questionOptionIDCost;
	}
}
