/*
 * Fills a contest card's text labels from a GameData record and sends a tap on the card either to
 * the game details or to the login page. SetGameInfo must run before OpenGame, because it stores
 * the record that OpenGame passes to APIManager; until then that reference is null. GameData is a
 * plain field record for one contest, including its list of home and visiting team pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameContent : MonoBehaviour {
    [SerializeField]
    private Text _contestLabel;
    [SerializeField]
    private Text _entriesLabel;
    [SerializeField]
    private Text _feesLabel;
    [SerializeField]
    private Text _prizeLabel;
    [SerializeField]
    private Text _startDateLabel;
    [SerializeField]
    private Text _endDateLabel;

    private GameData _currentGameData;

    public void SetGameInfo(GameData gameData)
    {
        // Only the HTML numeric entity for an apostrophe is decoded, and the caller's GameData is
        // changed in place, so the cleaned name stays on the shared object.
        if (gameData._seriesName.Contains("&#39;"))
        {

            gameData._seriesName = gameData._seriesName.Replace("&#39;", "'");
        }

        _contestLabel.text = gameData._seriesName;
        _entriesLabel.text = "<color=#767676FF>CONTESTANTS: </color>" + gameData._players.ToString();
        // N0 drops the fraction and adds the current culture's group separators, so a fee of
        // 1500.4 shows as 1,500.
        _feesLabel.text = "<color=#767676FF>ENTRY FEE: </color>" + gameData._fee.ToString("N0") + " FP";
        _prizeLabel.text = "<color=#767676FF>PRIZE: </color><color=#D88305FF>" + gameData._prize.ToString("N0") + " FP </color>";
        _startDateLabel.text = "<color=#767676FF>STARTS: </color>" + gameData._startDate;
        _endDateLabel.text = "<color=#767676FF>ENDS: </color>" + gameData._endDate;
        _currentGameData = gameData;
    }

    public void OpenGame()
    {
        if (APIManager.Singleton.IsAlreadyLoggedIn)
        {
            APIManager.Singleton.DisplayGameDetails(_currentGameData, false);
        }
        else
        {
            APIManager.Singleton.GoToLoginPage();
        }
    }
}

public class GameData
{
    public int _seriesID;
    public int _seriesStageID;
    public string _seriesName;
    public string _seasonal;
    public string _sportName;
    public string _typeName;
    public int _budget;
    public string _startDate;
    public string _endDate;
    public string _publishDate;
    public Texture2D _image;
    public string _gameOfTheWeek;
    public bool _specialGame;
    public string _imageSRC;
    public string _gameTitle;
    public string _gameMode;
    public int _gameOrderTop;
    public string _logoSRC;
    public string _description;
    public bool _useNewInterface;
    public float _fee;
    public int _players;
    public float _prize;
    public int _ID;
    public bool _isGuaranteedGame;
    public bool _isMultipleEntry;
    public bool _isQualifiers;
    public bool _is50payout;
    /// <summary>
    /// Starts as an empty list, so a new record never has a null team list.
    /// </summary>
    public List<GameTeams> _gameTeams = new List<GameTeams>();

    public class GameTeams
    {
        public string _homeTeam;
        public string _visitTeam;
    }
}
