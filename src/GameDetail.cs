/*
 * Holds one game's details as three plain nested records: the pool and contest summary, a question
 * option and a choice entry. GameOption buttons carry a QuestionOptionList when they ask
 * APIManager for a player list.
 */
using UnityEngine;

public class GameDetail
{
    public Content _content;
    public QuestionOptionList _questionOptionList;
    public ChoseList _choseList;

    public class Content
    {
        public string _username;
        public int _poolID;
        public string _poolName;
        public string _typeName;
        public string _sportName;
        public int _seriesID;
        /// <summary>
        /// Unlike the formatted date strings below, the start date is stored as an int.
        /// </summary>
        public int _startDate;
        public string _homeTeam;
        public string _visitTeam;
        public string _formattedStartDate;
        public string _formattedEndDate;
        public int _countOptions;
        public int _entryFee;
        public float _budget;
        public string _rentBudget;
        public int _playersCount;
        public int _poolGameGroupID;
        public string _gameType;
        public int _totalSelections;
        public bool _useFreeBalance;
        public int _seriesOptionID;
        public int _seriesStageID;
        public int _prize;
    }

    public class QuestionOptionList
    {
        public string _questionName;
        public int _questionID;
        public int _categoryID;
        public int _count;
    }

    public class ChoseList
    {
        public string _option;
        public int _id;
        public int _questionID;
        public int _maxSelections;
    }
}
