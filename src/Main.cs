/*
 * Drives page navigation and serves data parsed from bundled JSON assets. GoToPage hides the
 * current page, shows the requested one, sets the header and title, and appends to a history list.
 * Back, triggered by the Escape key in Update, pops that history and replays GoToPage with
 * recording switched off so the replayed page is not pushed again. The Teams, Players, NewsList
 * and Schedules properties re-parse their TextAsset on each read and hand back a new list. The
 * static CurrentWebView holds a web view that other components hide and show.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour {

    [SerializeField] private List<UIPage> pages = new List<UIPage>();
    public List<UIPage> Pages { get { return pages; } }

    [SerializeField] private int _initialPageToLoad;

    /// <summary>
    /// Indices into pages, oldest first; the last entry is the page shown now. Back needs at least
    /// two entries to move.
    /// </summary>
    [SerializeField] private List<int> _pageHistory = new List<int>();

    [SerializeField] private GameObject _backToMenuButton;
    [SerializeField] private GameObject _marqueePanel;
    [SerializeField] private GameObject _pbaHeaderPanel;
    [SerializeField] private GameObject _fantasyHeaderPanel;
    [SerializeField] private UIPageTitle _pageTitle;
    /// <summary>
    /// False until the first HOME visit; that first visit leaves the back button, marquee and
    /// fantasy header as they are, and later HOME visits reset them.
    /// </summary>
    private bool _startPage;

    private int _currentlyActivePageIdx; // STARTS WITH 0 following pages order in list
    /// <summary>
    /// Cleared only while Back runs, so the page it returns to is not pushed onto the history
    /// again.
    /// </summary>
    private bool _shouldRecord = true;

    /// <summary>
    /// Page Back last returned to; -1 until Back has moved once.
    /// </summary>
    private int _previouslyActivePage = -1;

    #region API
    [SerializeField] private TextAsset teamsContents;
    [SerializeField] private TextAsset playersContents;
    [SerializeField] private TextAsset newsContents;
    [SerializeField] private TextAsset schedulesContent;

    List<UITeamData> teams = new List<UITeamData>();
    List<UIPlayerData> players = new List<UIPlayerData>();
    List<UINews> newsList = new List<UINews>();
    List<UIScheduleData> schedules = new List<UIScheduleData>();

    /// <summary>
    /// Each read re-parses teamsContents and replaces the list, so a list taken from an earlier
    /// read keeps its old objects.
    /// </summary>
    public List<UITeamData> Teams {
        get {
            ParseTeams();
            return teams;
        }
    }
    public List<UIPlayerData> Players {
        get {
            ParsePlayers();
            return players;
        }
    }
    public List<UINews> NewsList {
        get {
            ParseNews();
            return newsList;
        }
    }
    public List<UIScheduleData> Schedules {
        get {
            ParseSchedules();
            return schedules;
        }
    }

    /// <summary>
    /// Static, so it is shared by all Main instances and reachable without a Main reference, as
    /// UINavPanel does.
    /// </summary>
    private static UniWebView currentWebView;
    public static UniWebView CurrentWebView {
        get {
            return currentWebView; 
        }
        set {
            currentWebView = value; 
        }
    }
   
    #endregion

    public void GoToPage(int pageIndex) {
        // Ignores a request for a page whose name matches the last history entry, but only once
        // history holds two or more entries. Example: history [0, 3] and GoToPage(3) returns at
        // once; with history [0], GoToPage(0) is pushed again.
        if (_shouldRecord && _pageHistory.Count>1 && pages[pageIndex].name.Equals(pages[_pageHistory[_pageHistory.Count-1]].name)) {
            return;
        }

        if (_shouldRecord) {
            _pageHistory.Add(pageIndex);
        }

        if (pages[pageIndex].name == "HOME") {
            if (_startPage) {
                _backToMenuButton.SetActive(false);
                _marqueePanel.SetActive(true);
                _fantasyHeaderPanel.SetActive(false);
            }
            else {
                _startPage = true;
            }
        }

        // HOME shows an empty title; any other page turns the PBA header on and uses its
        // GameObject name as the title.
        if (pages[pageIndex].name == "HOME") {
            _pageTitle.SetText(string.Empty);
        }
        else {
            _pbaHeaderPanel.SetActive(true);
            _pageTitle.SetText(pages[pageIndex].gameObject.name);
        }

        // If pageIndex equals the current index, the page is disabled and re-enabled, so its
        // OnDisable and OnEnable both run.
        DisablePage(_currentlyActivePageIdx);
        pages[pageIndex].gameObject.SetActive(true);
        _currentlyActivePageIdx = pageIndex;
    }

    /// <summary>
    /// Hides every page, then shows the initial one.
    /// </summary>
    private void Start() {
        DisableAllPages();
        // _shouldRecord starts true, so the initial page becomes the first history entry.
        GoToPage(_initialPageToLoad);
    }

    /// <summary>
    /// The device's back key goes back through the page history.
    /// </summary>
    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Back();
        }
    }

    private void DisablePage(int page) {
        // Null entries in pages are skipped here.
        if (pages[page] != null) {
            pages[page].gameObject.SetActive(false);
        }
    }

    private void DisableAllPages() {
        foreach (var page in pages) {
            if (page != null) {
                if (page.gameObject.activeSelf) {
                    page.gameObject.SetActive(false);
                }
            }
        }
    }

    private void Back() {
        // On PBA FANTASY with a logged-in session, Back does nothing and the history stays
        // unchanged.
        if (pages[_currentlyActivePageIdx].name == "PBA FANTASY" && APIManager.Singleton.IsAlreadyLoggedIn) { return; }

        _shouldRecord = false;
        // With one entry Back has nowhere to go. Example: history [0, 2, 5] becomes [0, 2] and
        // page 2 is shown without being appended again.
        if (_pageHistory.Count > 1) {
            _pageHistory.RemoveAt(_pageHistory.Count-1);
            _previouslyActivePage = _pageHistory[_pageHistory.Count-1];
            GoToPage(_previouslyActivePage);
        }
        _shouldRecord = true;
    }

    #region Parse
    /// <summary>
    /// Expects a root object holding a list array; each entry becomes one UITeamData, built fresh
    /// on every call.
    /// </summary>
    private void ParseTeams() {
        JSONNode jsonNode = JSONNode.Parse(teamsContents.text);
        teams = new List<UITeamData>();
        for (int i = 0; i < jsonNode["list"].AsArray.Count; i++) {
            UITeamData data = new UITeamData();
            data.image_number = jsonNode["list"][i]["image_number"].AsInt;
            data.name = jsonNode["list"][i]["name"];
            data.governor = jsonNode["list"][i]["governor"];
            data.head_coach = jsonNode["list"][i]["head_coach"];
            data.company_address = jsonNode["list"][i]["company_address"];
            data.contact_number = jsonNode["list"][i]["contact_number"];
            data.website = jsonNode["list"][i]["website"];

            // Adds to alt_governor and asst_coaches on the new UITeamData, so UITeamData must
            // create those lists itself.
            for (int j = 0; j < jsonNode["list"][i]["alt_governor"].AsArray.Count; j++) {
                data.alt_governor.Add(jsonNode["list"][i]["alt_governor"][j]);
            }
            for (int j = 0; j < jsonNode["list"][i]["asst_coaches"].AsArray.Count; j++) {
                data.asst_coaches.Add(jsonNode["list"][i]["asst_coaches"][j]);
            }

            data.wins = jsonNode["list"][i]["wins"].AsInt;
            data.loses = jsonNode["list"][i]["loses"].AsInt;
            data.percentage = jsonNode["list"][i]["percentage"].AsFloat;
            data.streak = jsonNode["list"][i]["streak"].AsInt;
            // Read from the root, not the entry, so every team gets the same last_update.
            data.last_update = jsonNode["last_update"];

            teams.Add(data);
        }
    }
    /// <summary>
    /// Numeric fields are read with AsInt or AsFloat; the rest are assigned through SimpleJSON's
    /// implicit string conversion.
    /// </summary>
    private void ParsePlayers() {
        JSONNode jsonNode = JSONNode.Parse(playersContents.text);
        players = new List<UIPlayerData>();
        for (int i = 0; i < jsonNode["list"].AsArray.Count; i++) {
            UIPlayerData data = new UIPlayerData();
            data.image_number = jsonNode["list"][i]["image_number"].AsInt;
            data.team_image_number = jsonNode["list"][i]["team_image_number"].AsInt;
            data.number = jsonNode["list"][i]["number"].AsInt;
            data.draftyear = jsonNode["list"][i]["draftyear"].AsInt;
            data.overall_ranking = jsonNode["list"][i]["overall_ranking"].AsInt;
            data.points = jsonNode["list"][i]["points"].AsFloat;
            data.rebounds = jsonNode["list"][i]["rebounds"].AsFloat;
            data.assist = jsonNode["list"][i]["assist"].AsFloat;
            data.lastname = jsonNode["list"][i]["lastname"];
            data.firstname = jsonNode["list"][i]["firstname"];
            data.team = jsonNode["list"][i]["team"];
            data.position = jsonNode["list"][i]["position"];
            data.height = jsonNode["list"][i]["height"];
            data.weight = jsonNode["list"][i]["weight"];
            data.birthdate = jsonNode["list"][i]["birthdate"];
            data.birthplace = jsonNode["list"][i]["birthplace"];
            data.school = jsonNode["list"][i]["school"];
            data.overall_ranking_team = jsonNode["list"][i]["overall_ranking_team"];

            players.Add(data);
        }
    }
    /// <summary>
    /// Each entry in list gives one UINews with title, image number, date and text.
    /// </summary>
    private void ParseNews() {
        JSONNode jsonNode = JSONNode.Parse(newsContents.text);
        newsList = new List<UINews>();
        for (int i = 0; i < jsonNode["list"].AsArray.Count; i++) {
            UINews data = new UINews();
            data.title = jsonNode["list"][i]["title"];
            data.image_number = jsonNode["list"][i]["image_number"].AsInt;
            data.date = jsonNode["list"][i]["date"];
            data.text = jsonNode["list"][i]["text"];
            newsList.Add(data);
        }
    }
    /// <summary>
    /// Two levels: each list entry is a day with date and place, and its games array becomes
    /// UIScheduleGameData entries added to that day's games list.
    /// </summary>
    private void ParseSchedules() {
        JSONNode jsonNode = JSONNode.Parse(schedulesContent.text);
        schedules = new List<UIScheduleData>();
        for (int i = 0; i < jsonNode["list"].AsArray.Count; i++) {
            UIScheduleData scheduleData = new UIScheduleData();
            scheduleData.date = jsonNode["list"][i]["date"];
            scheduleData.place = jsonNode["list"][i]["place"];
            for (int j = 0; j < jsonNode["list"][i]["games"].AsArray.Count; j++) {
                UIScheduleGameData gameData = new UIScheduleGameData();
                gameData.team1_image_number = jsonNode["list"][i]["games"][j]["team1_image_number"].AsInt;
                gameData.team2_image_number = jsonNode["list"][i]["games"][j]["team2_image_number"].AsInt;
                gameData.team1_final_score = jsonNode["list"][i]["games"][j]["team1_final_score"].AsInt;
                gameData.team2_final_score = jsonNode["list"][i]["games"][j]["team2_final_score"].AsInt;
                gameData.time = jsonNode["list"][i]["games"][j]["time"];
                gameData.team1 = jsonNode["list"][i]["games"][j]["team1"];
                gameData.team2 = jsonNode["list"][i]["games"][j]["team2"];
                gameData.endgame_scenario = jsonNode["list"][i]["games"][j]["endgame_scenario"];
                scheduleData.games.Add(gameData);
            }
            schedules.Add(scheduleData);
        }
    }
    #endregion

}
