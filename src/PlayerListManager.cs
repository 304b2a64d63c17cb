/*
 * Builds and shows player lists for four positions, C, F, G and U, each in its own panel under one
 * ScrollRect. DisplayPlayerList creates a row for each PlayerData on the first call for a
 * position, and on later calls only reopens that panel; one flag per position tracks this. The
 * Open methods keep exactly one panel active and point the scroll view at it. ClearAllPanels
 * destroys every row and resets the flags so the lists are rebuilt. The Hide and Show methods
 * toggle the add buttons on every row created since the last clear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerListManager : MonoBehaviour {
    [SerializeField]
    private RectTransform _Cparent;
    [SerializeField]
    private RectTransform _Fparent;
    [SerializeField]
    private RectTransform _Gparent;
    [SerializeField]
    private RectTransform _Uparent;
    [SerializeField]
    private ScrollRect _playerListRect;
    [SerializeField]
    private PlayerContent _playerContentPrefab;

    private bool _CInitialized;
    private bool _FInitialized;
    private bool _GInitialized;
    private bool _UInitialized;

    /// <summary>
    /// Holds rows from all four panels, so button toggling covers every position.
    /// </summary>
    private List<PlayerContent> _playerGameObjects = new List<PlayerContent>();
    /// <summary>
    /// Records the last state set by HideAllAddButton or ShowAllAddButton, so each of them skips
    /// its loop when the rows are already in that state.
    /// </summary>
    private bool _areAllAddButtonActive = true;
    public PlayerContent PlayerContentPrefab
    {
        get { return _playerContentPrefab; }
    }


    /// <summary>
    /// The first entry's position decides both the flag and the panel for the whole list. The list
    /// must therefore hold at least one entry, and every row goes under that one panel whatever its
    /// own position.
    /// </summary>
    public void DisplayPlayerList(List<PlayerData> playerDataList)
    {
        #region Just Handling Editor Bug that can't Generated PlayerList if switched pannel
        // A position that is already built only switches panels. No rows are made, so new data for
        // that position is ignored until ClearAllPanels resets its flag.
        if (playerDataList[0]._position == "C" && _CInitialized)
        {
            OpenCPanel();
            return;
        }
        else if (playerDataList[0]._position == "F" && _FInitialized)
        {
            OpenFPanel();
            return;
        }
        else if (playerDataList[0]._position == "G" && _GInitialized)
        {
            OpenGPanel();
            return;
        }
        else if (playerDataList[0]._position == "U" && _UInitialized)
        {
            OpenUPanel();
            return;
        }
        else if (playerDataList[0]._position == "C" && !_CInitialized)
        {
            _CInitialized = true;
        }
        else if (playerDataList[0]._position == "F" && !_FInitialized)
        {
            _FInitialized = true;
        }
        else if (playerDataList[0]._position == "G" && !_GInitialized)
        {
            _GInitialized = true;
        }
        else if (playerDataList[0]._position == "U" && !_UInitialized)
        {
            _UInitialized = true;
        }
        #endregion

        // For a position other than C, F, G or U no flag is set, and the rows created below get no
        // panel parent.
        for (int i = 0; i < playerDataList.Count; i++)
        {
            PlayerContent player = Instantiate(_playerContentPrefab);

            #region Just setting background color of Player Content
            // Even indices get dark grey and odd ones black, so the rows alternate: i = 0 is grey,
            // i = 1 is black, i = 2 is grey.
            if (i % 2 == 0)
            {
                player.GetComponent<Image>().color = new Color(0.24f, 0.24f, 0.24f);
            }
            else
            {
                player.GetComponent<Image>().color = new Color(0f, 0f, 0f);
            }
            #endregion

            player.SetInfo(playerDataList[i]);
            player.gameObject.SetActive(true);
            // New rows are parented directly under the position panel and kept in
            // _playerGameObjects, whose add buttons HideAllAddButton and ShowAllAddButton switch.
            _playerGameObjects.Add(player);
            if (playerDataList[0]._position == "C")
            {
                player.transform.SetParent(_Cparent);
            }
            else if (playerDataList[0]._position == "F")
            {
                player.transform.SetParent(_Fparent);
            }
            else if (playerDataList[0]._position == "G")
            {
                player.transform.SetParent(_Gparent);
            }
            else if (playerDataList[0]._position == "U")
            {
                player.transform.SetParent(_Uparent);
            }
        }
        // All four panels are refreshed, not only the one that received rows.
        _Cparent.GetComponent<SizeFitter>().Refresh();
        _Fparent.GetComponent<SizeFitter>().Refresh();
        _Gparent.GetComponent<SizeFitter>().Refresh();
        _Uparent.GetComponent<SizeFitter>().Refresh();
    }

    /// <summary>
    /// Expects the exact single-letter names; any other string leaves the current panel as it is.
    /// </summary>
    public void OpenTargetPanel(string targetName)
    {
        if (targetName == "C")
        {
            OpenCPanel();
        }
        else if (targetName == "F")
        {
            OpenFPanel();
        }
        else if (targetName == "G")
        {
            OpenGPanel();
        }
        else if (targetName == "U")
        {
            OpenUPanel();
        }
    }

    public void OpenCPanel()
    {
        _Cparent.gameObject.SetActive(true);
        _Fparent.gameObject.SetActive(false);
        _Gparent.gameObject.SetActive(false);
        _Uparent.gameObject.SetActive(false);

        // Swapping the ScrollRect content makes scrolling act on the panel just shown, and the
        // fitter is refreshed once that panel is active.
        _playerListRect.content = _Cparent;
        _Cparent.GetComponent<SizeFitter>().Refresh();
    }

    public void OpenFPanel()
    {
        _Cparent.gameObject.SetActive(false);
        _Fparent.gameObject.SetActive(true);
        _Gparent.gameObject.SetActive(false);
        _Uparent.gameObject.SetActive(false);

        _playerListRect.content = _Fparent;
        _Fparent.GetComponent<SizeFitter>().Refresh();
    }

    public void OpenGPanel()
    {
        _Cparent.gameObject.SetActive(false);
        _Fparent.gameObject.SetActive(false);
        _Gparent.gameObject.SetActive(true);
        _Uparent.gameObject.SetActive(false);

        _playerListRect.content = _Gparent;
        _Gparent.GetComponent<SizeFitter>().Refresh();
    }

    public void OpenUPanel()
    {
        _Cparent.gameObject.SetActive(false);
        _Fparent.gameObject.SetActive(false);
        _Gparent.gameObject.SetActive(false);
        _Uparent.gameObject.SetActive(true);

        _playerListRect.content = _Uparent;
        _Uparent.GetComponent<SizeFitter>().Refresh();
    }
    
    public void HideAllAddButton()
    {
        if (_areAllAddButtonActive == false) return;
        for (int i = 0; i < _playerGameObjects.Count; i++)
        {
            _playerGameObjects[i].SetAddButtonActive(false);
        }
        _areAllAddButtonActive = false;
    }

    public void ShowAllAddButton()
    {
        if (_areAllAddButtonActive) return;
        for (int i = 0; i < _playerGameObjects.Count; i++)
        {
            _playerGameObjects[i].SetAddButtonActive(true);
        }
        _areAllAddButtonActive = true;
    }

    public void ClearAllPanels()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and indexing by i reaches every child.
        for (int i = 0; i < _Cparent.childCount; i++)
        {
            if (_Cparent.GetChild(i) != null)
            {
                Destroy(_Cparent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _Fparent.childCount; i++)
        {
            if (_Fparent.GetChild(i) != null)
            {
                Destroy(_Fparent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _Gparent.childCount; i++)
        {
            if (_Gparent.GetChild(i) != null)
            {
                Destroy(_Gparent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _Uparent.childCount; i++)
        {
            if (_Uparent.GetChild(i) != null)
            {
                Destroy(_Uparent.GetChild(i).gameObject);
            }
        }

        // Resetting the flags makes the next DisplayPlayerList for each position build new rows
        // instead of reopening an empty panel.
        _CInitialized = false;
        _FInitialized = false;
        _GInitialized = false;
        _UInitialized = false;
        // Dropping the references keeps the add-button toggles away from destroyed rows. The C
        // panel is then shown as the default.
        _playerGameObjects.Clear();
        OpenCPanel();
    }
}
