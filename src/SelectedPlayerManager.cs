/*
 * Places chosen player rows into a fixed array of lineup slots and submits the lineup once every
 * slot is filled. Slots are grouped by index: 0-1 for C, 2-4 for F, 5-7 for G and 8-9 for U, so
 * the array needs at least ten entries. Submitting first rebuilds GameManager's selected list from
 * all slots. It then either calls APIManager and loads an interstitial ad, or shows a prompt.
 */
using UnityEngine;
using DG.Tweening;

public class SelectedPlayerManager : MonoBehaviour
{
    [SerializeField]
    private GameManager _gameManager;
    [SerializeField]
    private SelectedPlayer[] _selectedPlayers;
    [SerializeField]
    private FacebookAds _facebookManager;

    public SelectedPlayer[] SelectedPlayers
    {
        get { return _selectedPlayers; }
    }

    /// <summary>
    /// Empties every slot, including empty ones, so each call plays the removal sound once per
    /// slot.
    /// </summary>
    public void RemoveAllSelectionPlayers()
    {
        foreach (SelectedPlayer item in _selectedPlayers)
        {
            item.RemoveFromSelectedPlayers();
        }
    }

    /// <summary>
    /// Fills the first free slot in the position's group, and when the group is full the pick is
    /// dropped. For example, an F pick with slots 2 and 3 taken goes to slot 4.
    /// </summary>
    public void SetSelectedPlayerValue(string position, PlayerContent playerContent)
    {
        if (position == "C")
        {
            if (_selectedPlayers[0].IsSlotAvailable)
            {
                _selectedPlayers[0].UpdateInfo(playerContent);
            }
            else if (!_selectedPlayers[0].IsSlotAvailable && _selectedPlayers[1].IsSlotAvailable)
            {
                _selectedPlayers[1].UpdateInfo(playerContent);
            }
        }
        else if (position == "F")
        {
            if (_selectedPlayers[2].IsSlotAvailable)
            {
                _selectedPlayers[2].UpdateInfo(playerContent);
            }
            else if (!_selectedPlayers[2].IsSlotAvailable && _selectedPlayers[3].IsSlotAvailable)
            {
                _selectedPlayers[3].UpdateInfo(playerContent);
            }
            else if (!_selectedPlayers[3].IsSlotAvailable && _selectedPlayers[4].IsSlotAvailable)
            {
                _selectedPlayers[4].UpdateInfo(playerContent);
            }
        }
        else if (position == "G")
        {
            if (_selectedPlayers[5].IsSlotAvailable)
            {
                _selectedPlayers[5].UpdateInfo(playerContent);
            }
            else if (!_selectedPlayers[5].IsSlotAvailable && _selectedPlayers[6].IsSlotAvailable)
            {
                _selectedPlayers[6].UpdateInfo(playerContent);
            }
            else if (!_selectedPlayers[6].IsSlotAvailable && _selectedPlayers[7].IsSlotAvailable)
            {
                _selectedPlayers[7].UpdateInfo(playerContent);
            }
        }
        else if (position == "U")
        {
            if (_selectedPlayers[8].IsSlotAvailable)
            {
                _selectedPlayers[8].UpdateInfo(playerContent);
            }
            else if (_selectedPlayers[9].IsSlotAvailable)
            {
                _selectedPlayers[9].UpdateInfo(playerContent);
            }
        }
    }

    public void SubmitAllPlayerData(bool isModify)
    {
        // Because the list is cleared first, an over-budget lineup returns with the list left
        // empty.
        _gameManager.SelectedPlayerList.Clear();
        if (_gameManager.CheckIfBudgetExceeded()) return;

        // Every slot is added, empty or not; the check for a full lineup comes after.
        foreach (SelectedPlayer player in _selectedPlayers)
        {
            if (_gameManager.SelectedPlayerList != null)
                _gameManager.SelectedPlayerList.Add(player);
        }

        bool isAllSelectedPlayersFull = true;
        foreach (SelectedPlayer selectedPlayer in _selectedPlayers)
        {
            if (selectedPlayer.PlayerContent == null)
            {
                isAllSelectedPlayersFull = false;
            }
        }

        // The submission, the loading page and the ad request happen only when every slot holds a
        // PlayerContent.
        if (isAllSelectedPlayersFull)
        {
            APIManager.Singleton.SubmitSelectedPlayers(isModify);
            APIManager.Singleton.ShowOrHideLoadingPage(true);
            _facebookManager.LoadInterstitialAd();
        }
        else
        {
            _gameManager.DisplayPrompt("Your Lineup is not yet complete.\nPlease complete your team to submit the entry.");
        }
    }
}
