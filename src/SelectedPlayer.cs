/*
 * Represents one lineup slot with a fixed position and slot number; it holds the picked
 * PlayerContent and shows that player's name and salary. UpdateInfo fills the slot and
 * RemoveFromSelectedPlayers empties it, and IsSlotAvailable reflects whichever of the two ran
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedPlayer : MonoBehaviour {
    [SerializeField]
    private GameManager _gameManager;
    [SerializeField]
    private string _position;
    [SerializeField]
    private int _slotNumber;

    private string _playerName;
    [SerializeField]
    private Text _playerNameTxt;
    [SerializeField]
    private GameObject _removeButton;

    private PlayerContent _playerContent;

    private bool _isSlotAvailable = true;

    public string Position
    {
        get { return _position; }
    }

    public int SlotNumber
    {
        get { return _slotNumber; }
    }

    public string PlayerName
    {
        get { return _playerName; }
    }

    public bool IsSlotAvailable
    {
        get { return _isSlotAvailable; }
    }

    public PlayerContent PlayerContent
    {
        get { return _playerContent; }
    }

    public void UpdateInfo(PlayerContent playerContent)
    {
        _removeButton.SetActive(true);
        _playerName = playerContent.CurrentPlayerData()._name;
        _isSlotAvailable = false;
        // Shows the name with the salary in parentheses; with N0, a salary of 4500.7 gives
        // "Name(4,501)".
        _playerNameTxt.text = playerContent.CurrentPlayerData()._name + "(" + playerContent.CurrentPlayerData()._salarySimple.ToString("N0") + ")";
        _removeButton.SetActive(true);
        _playerContent = playerContent;
    }

    public void RemoveFromSelectedPlayers()
    {
        _playerName = string.Empty;
        _playerNameTxt.text = string.Empty;
        // GameManager is told before _playerContent is cleared, and it receives null when the slot
        // was already empty.
        _gameManager.RemoveFromSelectedPlayers(_playerContent);
        _isSlotAvailable = true;
        _playerContent = null;
        _removeButton.SetActive(false);
        SoundManager.Instance.PlaySelectPlayerButtonSound();
    }
}
