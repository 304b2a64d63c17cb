/*
 * Plain record of one contestant's answer to a series question, with its points.
 */
using UnityEngine;

public class GameContestantStandingsData
{
	public int _userId;
	public int _seriesQuestionId;
	public string _question;
	public int _points;
	public string _stats;
	public int _playerId;
	public string _optionName;
	public string _teamShort;
	public int _questionId;
}
