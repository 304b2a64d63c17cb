/*
 * Drives one row of the player list. SetInfo copies a PlayerData into the row's labels and keeps
 * it, and the row's buttons pass that data, or the row itself, on to GameManager. PlayerData is
 * the plain record behind each row.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerContent : MonoBehaviour {
    [SerializeField]
    private GameManager _gameManager;
    [SerializeField]
    private Text _position;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _team;
    [SerializeField]
    private Text _game;
    [SerializeField]
    private Text _salary;
    [SerializeField]
    private GameObject _addButton;

    /// <summary>
    /// Null until SetInfo runs, so CurrentPlayerData and UpdateGamePlayerInfo depend on SetInfo
    /// being called first.
    /// </summary>
    private PlayerData _playerData;

    public PlayerData CurrentPlayerData()
    {
        return _playerData;
    }

    public void SetInfo(PlayerData playerData)
    {
        _position.text = playerData._position;
        _name.text = playerData._name;
        _team.text = playerData._teamName;
        _game.text = playerData._game;
        // Mathf.Round returns the even neighbour on an exact half, so 2500.5 becomes 2500 and
        // shows as 2,500.
        _salary.text = Mathf.Round(playerData._salarySimple).ToString("N0");
        _playerData = playerData;
    }

    public void UpdateGamePlayerInfo()
    {
        _gameManager.UpdatePlayerInfo(_playerData);
    }

    public void AddToSelectedPlayers()
    {
        _gameManager.AddToSelectedPlayers(this);
    }

    public void SetAddButtonActive(bool state) {
        _addButton.SetActive(state);
    }
}

public class PlayerData
{
    public string _position;
    public string _name;
    public int _ID;
    public int _choseNumber;
    public int _shirtNumber;
    public int _seriesQuestionID;
    public int _optionID;
    public int _maxSelections;
    public int _categoryID;
    public string _teamName;
    public string _game;
    public string _salary;
    public float _salarySimple;
    public string _imagesPath;
}
