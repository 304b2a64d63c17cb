/*
 * Switches a tabbed news screen among three main pages and, inside them, between a list view and a
 * detail view. Each Go method sets all three tab buttons and page objects so one page is shown,
 * and records its number in CurrentMainPage. The list and detail methods swap the tab bar for a
 * back-button panel and track through InPage2 whether a detail view is open. Disabling the object
 * puts the PBA news section back on its list.
 */
using UnityEngine;
using UnityEngine.UI;

public class Latest : UIFantasyPage {

    [SerializeField] [Header("PAGES")] private GameObject _baseLinePage;
    [SerializeField] private GameObject _newsPage;
    [SerializeField] private GameObject _socialPage;

    // PBA
    [SerializeField] [Header("CONTROLS")] private GameObject _newsList;
    [SerializeField] private GameObject _newsInfo;
    [SerializeField] private GameObject _backButtonPanel;
    [SerializeField] private GameObject _tabButtonPanel;
    [SerializeField] [Header("TABS")] private LatestTabButton _PBANewsButton;
    [SerializeField] private LatestTabButton _NBANewsButton;
    [SerializeField] private LatestTabButton _baseLineButton;

    [SerializeField] [Header("BASELINE")] private GameObject _bNewsList;
    [SerializeField] private GameObject _bNewsInfo;

    /// <summary>
    /// Set by LoadNewsInfo and cleared by both LoadNewsList and HideBaseLineInfo, so it reflects
    /// whichever of these ran last, whatever page it belongs to.
    /// </summary>
    private bool _inPage2;
    private int _currentMainPage = 1; // PBA NEWS = 1, BASELINE = 2, SOCIALFEED = 3
    public bool InPage2 { get { return _inPage2; } }
    public int CurrentMainPage { get { return _currentMainPage; } }

    public void GoToNewsPage() {
        _PBANewsButton.SetState(true);
        _NBANewsButton.SetState(false);
        _baseLineButton.SetState(false);
        _newsPage.SetActive(true);
        _socialPage.SetActive(false);
        _baseLinePage.SetActive(false);
        _currentMainPage = 1;
    }

    public void GoToSocialPage() {
        _PBANewsButton.SetState(false);
        _NBANewsButton.SetState(true);
        _baseLineButton.SetState(false);
        _newsPage.SetActive(false);
        _socialPage.SetActive(true);
        _baseLinePage.SetActive(false);
        _currentMainPage = 3;
    }

    public void GoToBaseLine() {
        _PBANewsButton.SetState(false);
        _NBANewsButton.SetState(false);
        _baseLineButton.SetState(true);
        _newsPage.SetActive(false);
        _socialPage.SetActive(false);
        _baseLinePage.SetActive(true);
        _currentMainPage = 2;
        
        // Entering the baseline page always starts at its list, with the tab bar shown and InPage2
        // cleared.
        HideBaseLineInfo();
    }

    public void LoadNewsInfo() {
        _tabButtonPanel.SetActive(false);
        _backButtonPanel.SetActive(true);
        _newsList.SetActive(false);
        _newsInfo.SetActive(true);
        _inPage2 = true;
    }

    /// <summary>
    /// Shares the tab bar, back panel and InPage2 with the PBA list and detail methods, so
    /// switching sections through here also restores the tab bar.
    /// </summary>
    public void HideBaseLineInfo() {
        _tabButtonPanel.SetActive(true);
        _backButtonPanel.SetActive(false);
        _bNewsList.SetActive(true);
        _bNewsInfo.SetActive(false);
        _inPage2 = false;
    }

    public void LoadNewsList() {
        _tabButtonPanel.SetActive(true);
        _backButtonPanel.SetActive(false);
        _newsList.SetActive(true);
        _newsInfo.SetActive(false);
        _inPage2 = false;
    }

    /// <summary>
    /// Resets only the PBA news section; the baseline section is reset when GoToBaseLine runs.
    /// </summary>
    private void OnDisable() {
        LoadNewsList();
    }
}
