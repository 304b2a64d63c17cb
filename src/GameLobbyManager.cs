/*
 * Builds the contest lobby: a list of games grouped into one container per start date, filtered by
 * entry-fee and team toggles, and paged one date at a time. Enabling the page switches every
 * toggle off, fills GameLobbyControls with every toggle name and passes those filters to
 * APIManager.DisplayGameList; the two sort handlers rebuild one filter list and pass it again.
 * DisplayGameList(List<GameData>) turns a game list into date containers, game items and paging
 * buttons. DestroyItems wipes those items along with the shared paging state (dates,
 * prefabParents, _dateIdx). AddMoreContests and PreviousContests then move through the containers
 * built by the last render.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GameLobbyManager : UIFantasyPage
{
	/// <summary>
	/// Template cloned once per game; each clone is activated explicitly, so the template may be
	/// left inactive in the scene.
	/// </summary>
	[SerializeField] private GameContent _gamePrefab = default;
    [SerializeField] private Transform _gamesParent = default;
    /// <summary>
    /// Template for a per-date container; each clone is named after the start date it holds, and
    /// that name is how games are matched to it.
    /// </summary>
    [SerializeField] private RectTransform _prefabsParent = default;
    /// <summary>
    /// Shown by DestroyItems and hidden at the end of DisplayGameList, so it is visible between
    /// clearing and the next render.
    /// </summary>
    [SerializeField] private GameObject _loadingImage = default;
    /// <summary>
    /// Ends up shown after any render of an empty list and hidden after a non-empty one.
    /// </summary>
    [SerializeField] private GameObject _noGameImage = default;

    /// <summary>
    /// Current filter, recreated on each enable; the public getter returns this live object, not a
    /// copy.
    /// </summary>
    private GameLobbyControls _gameLobbyControl;
    public GameLobbyControls CurrentGameLobbyControl() => _gameLobbyControl;

    /// <summary>
    /// Each child must carry a Toggle, and its GameObject name is the entry-fee value put into the
    /// filter.
    /// </summary>
    [SerializeField] private Transform _entryFeesToggleParent = default;
    /// <summary>
    /// Each child must carry a Toggle, and its GameObject name is the team value put into the
    /// filter.
    /// </summary>
    [SerializeField] private Transform _teamsToggleParent = default;

    [SerializeField] private GameObject _prompt = default;
    [SerializeField] private Button _addMoreContestsButtonPrefab = default;
    /// <summary>
    /// Created only when a render yields more than one date container, and hidden once the last
    /// container is reached.
    /// </summary>
    private Button _addMoreContestsButtonObject;
    [SerializeField] private Button _previousContestsButtonPrefab = default;
    /// <summary>
    /// Created on every render, hidden until paging moves past the first container.
    /// </summary>
    private Button _previousContestsButtonObject;

    /// <summary>
    /// Date containers in ascending start-date order; the one at _dateIdx is the visible one.
    /// </summary>
    private List<RectTransform> prefabParents = new List<RectTransform>();
    private List<string> dates = new List<string>(); // used to determine number of contests

    private int _dateIdx = 0; // holder for date of contest index

    /// <summary>
    /// Filter lists built from toggle names: the selected ones in a group, or all of them when none
    /// in that group is selected.
    /// </summary>
    [System.Serializable]
    public class GameLobbyControls
    {
        public List<string> entryFees = new List<string>();
        public List<string> teamNames = new List<string>();
    }

    void OnEnable()
    {
        // A fresh object each time, because DisplayAll appends, and reusing the old lists would
        // add every name twice.
        _gameLobbyControl = new GameLobbyControls();
        DisplayAll();
        APIManager.Singleton.DisplayGameList(_gameLobbyControl);
    }

    void OnDisable()
    {
        // Destroys the built items so a later enable starts from an empty list.
        ClearGameList();
    }

    /// <summary>
    /// This will display prompt that says choose at least one entry fee and team name
    /// </summary>
    private void DisplayPrompt()
    {
        _prompt.SetActive(true);
    }

    /// <summary>
    /// This will display all teams and entry fees toggles
    /// </summary>
    private void DisplayAll()
    {
        DisplayAllTeams();
        DisplayAllEntryFees();
    }

    /// <summary>
    /// This will display all teams toggles by default
    /// </summary>
    private void DisplayAllTeams()
    {
        // Appends rather than replaces, so callers either clear teamNames first or start from a
        // new GameLobbyControls; every toggle is switched off, yet every name is added.
        for (int i = 0; i < _teamsToggleParent.childCount; i++)
        {
            Toggle teamToggle = _teamsToggleParent.GetChild(i).GetComponent<Toggle>();
            if (teamToggle.isOn)
                teamToggle.isOn = false;
            _gameLobbyControl.teamNames.Add(teamToggle.gameObject.name);
        }
    }

    /// <summary>
    /// This will display all entry fees toggles by default
    /// </summary>
    private void DisplayAllEntryFees()
    {
        for (int i = 0; i < _entryFeesToggleParent.childCount; i++)
        {
            Toggle entryFeesToggle = _entryFeesToggleParent.GetChild(i).GetComponent<Toggle>();
            if (entryFeesToggle.isOn)
                entryFeesToggle.isOn = false;
            _gameLobbyControl.entryFees.Add(entryFeesToggle.gameObject.name);
        }
    }

    /// <summary>
    /// Check if there is active toggles to query display
    /// </summary>
    private void CheckForActiveEntryFeeToggle()
    {
        // Removes the shown games, then rebuilds entryFees with only the switched-on names, or
        // every name when none is on. Example: toggles A, B, C with only B on give [B]; with none
        // on they give [A, B, C].
        DestroyItems();

        _gameLobbyControl.entryFees.Clear();
        if (IsThereActiveEntryFee())
        {
            for (int i = 0; i < _entryFeesToggleParent.childCount; i++)
            {
                Toggle entryFeesToggle = _entryFeesToggleParent.GetChild(i).GetComponent<Toggle>();
                if (entryFeesToggle.isOn)
                    _gameLobbyControl.entryFees.Add(entryFeesToggle.gameObject.name);
            }
        }
        else
        {
            DisplayAllEntryFees();
        }
    }

    /// <summary>
    /// This will destroy game items when a new query is made
    /// </summary>
    private void CheckForActiveTeamsToggle()
    {
        DestroyItems();
        // Same rule as the entry-fee version: selected team names, or all team names when none is
        // selected.
        _gameLobbyControl.teamNames.Clear();
        if (IsThereActiveTeam())
        {
            for (int i = 0; i < _teamsToggleParent.childCount; i++)
            {
                Toggle teamToggle = _teamsToggleParent.GetChild(i).GetComponent<Toggle>();
                if (teamToggle.isOn)
                    _gameLobbyControl.teamNames.Add(teamToggle.gameObject.name);
            }
        }
        else
        {
            DisplayAllTeams();
        }
    }

    /// <summary>
    /// This will check if there is an active teams toggle
    /// </summary>
    private bool IsThereActiveTeam()
    {
        // Checks every child without stopping early; a parent with no children returns false.
        bool active = false;
        for (int i = 0; i < _teamsToggleParent.childCount; i++)
        {
            Toggle teamToggle = _teamsToggleParent.GetChild(i).GetComponent<Toggle>();
            if (teamToggle.isOn)
                active = true;
        }
        return active;
    }

    /// <summary>
    /// This will check if there is an active entry fee toggle
    /// </summary>
    private bool IsThereActiveEntryFee()
    {
        bool active = false;
        for (int i = 0; i < _entryFeesToggleParent.childCount; i++)
        {
            Toggle entryFeesToggle = _entryFeesToggleParent.GetChild(i).GetComponent<Toggle>();
            if (entryFeesToggle.isOn)
                active = true;
        }
        return active;
    }

    /// <summary>
    /// This will display data sorted by entry fee
    /// </summary>
    public void DisplaySortedListByEntryFee()
    {
        // Order matters: the API's list is cleared, the filter is rebuilt from the toggles, and
        // only then is the request sent with the updated GameLobbyControls.
        APIManager.Singleton.ClearGameList();
        CheckForActiveEntryFeeToggle();
        APIManager.Singleton.DisplayGameList(_gameLobbyControl);
    }

    /// <summary>
    /// This will display data sorted by teams
    /// </summary>
    public void DisplaySortedListByTeams()
    {
        APIManager.Singleton.ClearGameList();
        CheckForActiveTeamsToggle();
        APIManager.Singleton.DisplayGameList(_gameLobbyControl);
    }

    /// <summary>
    /// This will display all games
    /// </summary>
    public void DisplayGameList(List<GameData> gameLobbyData)
    {
        // Together with the check after the build, the image ends up shown for any empty list.
        // With no toggle on it is shown here; with a toggle on it is hidden here and shown again
        // below.
        if (!IsThereActiveEntryFee() && !IsThereActiveTeam() && gameLobbyData.Count <= 0)
        {
            _noGameImage.SetActive(true);
        }
        else
        {
            _noGameImage.SetActive(false);
        }
        // Clears containers, dates and _dateIdx first, so each call renders from scratch.
        DestroyItems();

        // Parented before the date containers, so it comes first among the new children; hidden
        // until AddMoreContests leaves the first container.
        _previousContestsButtonObject = Instantiate(_previousContestsButtonPrefab);
        _previousContestsButtonObject.gameObject.SetActive(false);
        _previousContestsButtonObject.transform.SetParent(_gamesParent);

        // Sort game based on start date then end date
        List<GameData> sortedGameLobby = gameLobbyData.OrderBy(go => go._startDate)
                                                 .ThenBy(go => go._endDate)
                                                 .ToList();
        // Create prefabs by date and pair contests
        for (int i = 0; i < sortedGameLobby.Count; i++)
        {
            // The list is already sorted by start date, so containers are made in that order; a
            // date seen before is skipped. Example: start dates X, X, Y give two containers, X
            // then Y.
            if (!dates.Contains(sortedGameLobby[i]._startDate))
            {
                dates.Add(sortedGameLobby[i]._startDate);
                // Named after its date; the game loop below matches games to containers by this
                // name.
                RectTransform prefabParent = Instantiate(_prefabsParent);
                prefabParent.name = sortedGameLobby[i]._startDate;
                prefabParent.transform.SetParent(_gamesParent);
                prefabParents.Add(prefabParent);
            }
        }

        // Create games
        for (int i = 0; i < sortedGameLobby.Count; i++)
        {
            // Each game is cloned, activated, named after its series ID and filled with its
            // GameData.
            GameContent game = Instantiate(_gamePrefab);
            game.gameObject.SetActive(true);
            game.gameObject.name = sortedGameLobby[i]._seriesID.ToString();
            game.SetGameInfo(sortedGameLobby[i]);
            // Adding games to their prefab parents
            for (int prefabIdx = 0; prefabIdx < prefabParents.Count; prefabIdx++)
            {
                // Container names are unique per date and every game's date has one, so exactly
                // one container matches each game.
                if (sortedGameLobby[i]._startDate.Equals(prefabParents[prefabIdx].gameObject.name))
                {
                    game.transform.SetParent(prefabParents[prefabIdx].transform);
                }
            }
        }

        // set all prefab parents except first index to inactive
        for (int i = 0; i < prefabParents.Count; i++)
        {
            // Only the earliest date stays visible, which matches _dateIdx having been reset to 0
            // by DestroyItems.
            if (i > 0)
            {
                prefabParents[i].gameObject.SetActive(false);
            }
        }

        _gamesParent.GetComponent<SizeFitter>().Refresh();

        // if no games, display image
        if (sortedGameLobby.Count <= 0)
        {
            if (IsThereActiveEntryFee() || IsThereActiveTeam())
            {
                _noGameImage.SetActive(true);
            }
        }
        else if (prefabParents.Count > 1)
        {
            // Paging is only offered with two or more dates; with three, containers 1 and 2 start
            // hidden and the add-more button is created.
            _addMoreContestsButtonObject = Instantiate(_addMoreContestsButtonPrefab);
            _addMoreContestsButtonObject.gameObject.SetActive(true);
            _addMoreContestsButtonObject.transform.SetParent(_gamesParent);
            // Integer division of the screen height, e.g. 1920 pixels gives a minimum height of
            // 96.
            _addMoreContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;

            if (_previousContestsButtonObject != null)
            {
                _previousContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;
            }
        }

        _loadingImage.SetActive(false);
    }

    private void ClearGameList()
    {
        DestroyItems();
    }

    /// <summary>
    /// This will destroy the loaded items to refresh with new data
    /// </summary>
    private void DestroyItems()
    {
        // Paging state is reset together with the children, so prefabParents never lists
        // containers that are being destroyed. The index loop works because Destroy is deferred to
        // the end of the frame, so childCount does not shrink while iterating.
        dates.Clear();
        prefabParents.Clear();
        _dateIdx = 0;
        for (int i = 0; i < _gamesParent.childCount; i++)
        {
            Transform tr = _gamesParent.GetChild(i);
            if (tr != null)
            {
                Destroy(tr.gameObject);
            }
        }

        _loadingImage.SetActive(true);
    }

    public void AddMoreContests()
    {
        // Moves one container forward, hiding the current one and showing the next. Example with
        // three containers: going from 0 to 1 reveals the previous button, going from 1 to 2 hides
        // add-more, and a further call does nothing.
        if (_dateIdx < prefabParents.Count - 1)
        {
            prefabParents[_dateIdx].gameObject.SetActive(false);
            _dateIdx++;
            prefabParents[_dateIdx].gameObject.SetActive(true);
            Debug.Log("dateIdx: " + _dateIdx + " prefabParent.Count: " + (prefabParents.Count - 1));
            if (_dateIdx == (prefabParents.Count - 1))
            {
                _addMoreContestsButtonObject.gameObject.SetActive(false);
            }
            // The layout is refreshed after the visible container changes, and both buttons then
            // get their minimum height of a twentieth of the screen height.
            _gamesParent.GetComponent<SizeFitter>().Refresh();

            if (_addMoreContestsButtonObject != null)
            {
                _addMoreContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;
            }

            if (_previousContestsButtonObject != null)
            {
                if (!_previousContestsButtonObject.gameObject.activeSelf)
                {
                    _previousContestsButtonObject.gameObject.SetActive(true);
                }
                _previousContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;
            }
        }
    }

    public void PreviousContests()
    {
        // Mirror of AddMoreContests: does nothing at index 0, hides the previous button on
        // reaching 0 and shows add-more again if it exists.
        if (_dateIdx > 0)
        {
            prefabParents[_dateIdx].gameObject.SetActive(false);
            _dateIdx--;
            prefabParents[_dateIdx].gameObject.SetActive(true);
            if (_dateIdx == 0)
            {
                _previousContestsButtonObject.gameObject.SetActive(false);
            }
            _gamesParent.GetComponent<SizeFitter>().Refresh();

            if (_addMoreContestsButtonObject != null)
            {
                if (!_addMoreContestsButtonObject.gameObject.activeSelf)
                {
                    _addMoreContestsButtonObject.gameObject.SetActive(true);
                }
                _addMoreContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;
            }

            if (_previousContestsButtonObject != null)
            {
                _previousContestsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 20;
            }
        }
    }
}
