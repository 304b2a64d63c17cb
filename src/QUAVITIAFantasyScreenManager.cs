using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page switcher of the fantasy section: shows one page of the pages list at a time and keeps a
/// history of visited page indexes for Back.
/// </summary>
public class QUAVITIAFantasyScreenManager : MonoBehaviour {

    [SerializeField] private List<UIFantasyPage> pages = new List<UIFantasyPage>();

    [SerializeField] private int _initialPageToLoad;

    [SerializeField] private List<int> _pageHistory = new List<int>();

    /// <summary>
    /// Index into pages of the page now shown.
    /// </summary>
    private int _currentlyActivePageIdx;

    /// <summary>
    /// Cleared while Back replays a history entry, and by callers that show a page without
    /// recording it.
    /// </summary>
    private bool _shouldRecord = true;

    public bool ShouldRecord {
        get { return _shouldRecord; }
        set { _shouldRecord = value; }
    }

    private void Start() {
        foreach (var page in pages) {
            if (page != null) {
                page.gameObject.SetActive(false);
            }
        }
        GoToPage(_initialPageToLoad);
    }

    /// <summary>
    /// Hides the current page, shows the page at pageIndex and records it in the history unless
    /// ShouldRecord is false.
    /// </summary>
    public void GoToPage(int pageIndex) {
        if (_shouldRecord) {
            _pageHistory.Add(pageIndex);
        }

        if (pages[_currentlyActivePageIdx] != null) {
            pages[_currentlyActivePageIdx].gameObject.SetActive(false);
        }
        pages[pageIndex].gameObject.SetActive(true);
        _currentlyActivePageIdx = pageIndex;
    }

    public void ClearHistory() {
        _pageHistory.Clear();
    }

    /// <summary>
    /// A page showing its second view returns to its first; otherwise the previous history entry
    /// is shown without being recorded again. With one or no entries nothing changes.
    /// </summary>
    public void Back() {
        UIFantasyPage page = pages[_currentlyActivePageIdx];
        if (page is ViewGameManager && ((ViewGameManager)page).InPage2) {
            ((ViewGameManager)page).GoToPage(1);
            return;
        }
        if (page is LoyaltyPointsManager && ((LoyaltyPointsManager)page).InPage2) {
            ((LoyaltyPointsManager)page).GoToPage(1);
            return;
        }
        if (page is Latest && ((Latest)page).InPage2) {
            ((Latest)page).LoadNewsList();
            return;
        }

        _shouldRecord = false;
        if (_pageHistory.Count > 1) {
            _pageHistory.RemoveAt(_pageHistory.Count - 1);
            GoToPage(_pageHistory[_pageHistory.Count - 1]);
        }
        _shouldRecord = true;
    }
}
