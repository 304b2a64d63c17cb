/*
 * Downloads a JSON news feed, builds news item objects in groups, and reveals the groups one at a
 * time with an animated scroll. OnEnable starts the request unless the feed is already built;
 * OnTextDownloaded creates one parent per group, fills each with up to _countLimitPerGroup items,
 * and appends a more-news button. AddMoreNews shows the next group and hands Update an end point
 * to slide the container to before the ScrollRect is enabled again. SetNewsFullInfo copies a
 * tapped item into the detail view, and GoToNewsList returns to the list, which also runs on
 * disable.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Ucss;

public class MainMenuPage : MonoBehaviour {

    [SerializeField] [Header("Page URL")] private string _url;
    [SerializeField] [Header("INFO")] private GameObject _newsItemPrefab;
    [SerializeField] private Transform _newsItemParent;
    [SerializeField] private GameObject _newsItemPrefabParent;
    [SerializeField] private Text _title;
    [SerializeField] private Text _date;
    [SerializeField] private Image _image;
    [SerializeField] private Text _description;
    [SerializeField] private ContentSizeAdapter _newsContent;
    [SerializeField] private GameObject _newsList;
    [SerializeField] private GameObject _newsInfo;
    [SerializeField] private ScrollRect _scrollRect;
    [SerializeField] private GameObject _shareButton;
    [SerializeField] private GameObject _moreNewsButtonPrefab;
    private GameObject _moreNewsButtonObject;
    [SerializeField] private GameObject _urlButtonPrefab;
    private GameObject _urlButtonObject;
    private List<GameObject> _newsObjects = new List<GameObject>();
    private NewsItem _currentNewsItem;

    /// <summary>
    /// Items per group parent, and the divisor for the group count.
    /// </summary>
    [SerializeField] [Header("CONTROLS")] private int _countLimitPerGroup = 10;
    [SerializeField] private Transform _descriptionParent;
    private List<GameObject> parentsCreated = new List<GameObject>();
    /// <summary>
    /// Index of the last group shown; AddMoreNews advances it and ReleaseAllNews sets it back to 0.
    /// </summary>
    private int parentIdx;
    private bool _inPage2;
    /// <summary>
    /// True while enabled; lets Update keep the more-news button at a 25th of screen height.
    /// </summary>
    private bool _updateMoreNewsButtonSize;
    /// <summary>
    /// Speed factor for the scroll animation, replaced once the feed loads by 2.5 times the first
    /// item's minimum height.
    /// </summary>
    [SerializeField] private float _translateSpeed = 350;
    /// <summary>
    /// Set after a feed is built; GetNews and OnTextDownloaded return early while it is set.
    /// </summary>
    private bool _isLoaded;
    private bool _moveScrollRect;
    /// <summary>
    /// This and _scrollRectDeltaSizeY are captured by AddMoreNews and define where the Update
    /// animation stops.
    /// </summary>
    private float _newsItemSize;
    private float _scrollRectDeltaSizeY;

    public bool InPage2 { get { return _inPage2; } }

    private void OnEnable() {
        GetNews();
        _updateMoreNewsButtonSize = true;
    }

    private void OnDisable() {
        _updateMoreNewsButtonSize = false;
        GoToNewsList();
    }

    private void GetNews() {
        if (_isLoaded) { return; }
        // Shows the loading overlay; OnTextDownloaded, OnHTTPError and OnHTTPTimeOut hide it.
        Loading.Instance.DisplayOrHideLoading(true);
        UCSS.HTTP.GetString(_url, OnTextDownloaded, OnHTTPError, OnHTTPTimeOut, 20);
    }

    private void OnTextDownloaded(string text, string transactionId) {
        // A second request, sent while the first was pending, builds nothing more.
        if (_isLoaded) { return; }
        JSONNode jsonNode = JSONNode.Parse(text);

        int count = 0;
        // Works out how many group parents to build. With a limit of 10, ten or fewer items give
        // count 1. Twenty-five items give 3 groups: 10, 10 and 5.
        if ((float)jsonNode["News"].Count / _countLimitPerGroup <= 1f) {
            count = 1;
        }
        else {
            // Adding the limit minus one rounds any remainder up to a whole group.
            count = (jsonNode["News"].Count + _countLimitPerGroup - 1) / _countLimitPerGroup;
        }

        //	create parents
        for (int i = 0; i < count; i++) {
            var parent = Instantiate(_newsItemPrefabParent);
            parent.transform.SetParent(_newsItemParent);
            // Only the first group starts visible; the others wait for AddMoreNews.
            if (i == 0) {
                parent.SetActive(true);
            }
            else {
                parent.SetActive(false);
            }
            parentsCreated.Add(parent);
        }

        int creationCount = 0;
        int idxParent = 0;
        for (int i = 0; i < jsonNode["News"].Count; i++) {
            var itemInfo = new NewsItemInfo();
            string value = jsonNode["News"][i]["title"];
            if (value.Length < 50) {
                itemInfo._title = value + "\n";
            }
            else {
                itemInfo._title = value;
            }
            itemInfo._thumbUrl = jsonNode["News"][i]["image"];
            itemInfo._url = jsonNode["News"][i]["link"];
            itemInfo._date = jsonNode["News"][i]["date_posted"];
            itemInfo._shortDescription = jsonNode["News"][i]["short_desc"];
            itemInfo._content = jsonNode["News"][i]["content"];


            // creationCount counts items in the current group and wraps to 0 on reaching the
            // limit, moving idxParent on, so the check here always holds. With a limit of 10,
            // zero-based item 10 lands in group 1.
            if (creationCount < _countLimitPerGroup) {
                creationCount = creationCount + 1;
                var temp = Instantiate(_newsItemPrefab);
                temp.transform.SetParent(parentsCreated[idxParent].transform);
                temp.SetActive(true);
                NewsItem newsItem = temp.GetComponent<NewsItem>();
                newsItem.SetInfo(itemInfo);
                // Only first-group items request their large texture now; later groups request
                // theirs when AddMoreNews reveals them.
                if (idxParent == 0) {
                    newsItem.GetBigTextureNonReadable();
                }
                _newsObjects.Add(temp);

                if (creationCount >= _countLimitPerGroup) {
                    creationCount = 0;
                    idxParent = idxParent + 1;
                }
            }
        }
        _newsItemParent.GetComponent<SizeFitter>().Refresh();

        if (_newsObjects.Count > 0) {
            // Scroll speed follows item height: a first item minHeight of 200 gives a speed of
            // 500.
            _translateSpeed = parentsCreated[0].transform.GetChild(0).GetComponent<LayoutElement>().minHeight * 2.5f;
        }

        _moreNewsButtonObject = Instantiate(_moreNewsButtonPrefab);
        _moreNewsButtonObject.transform.SetParent(_newsItemParent);
        // The button is added last in the container and shown only when a second group exists.
        _moreNewsButtonObject.SetActive(parentsCreated.Count > 1);
        // A 25th of screen height, e.g. 80 on a 2000-pixel-high screen.
        _moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
        Loading.Instance.DisplayOrHideLoading(false);

        _isLoaded = true;
    }
    private void OnHTTPError(string error, string transactionId) {
        Loading.Instance.DisplayOrHideLoading(false);
    }
    private void OnHTTPTimeOut(string transactionId) {
        UCSS.HTTP.RemoveTransaction(transactionId);
        Loading.Instance.DisplayOrHideLoading(false);
    }

    /// <summary>
    /// Destroys every direct child of the container, group parents and the more-news button
    /// included, and clears the tracking lists; _isLoaded is left as it is.
    /// </summary>
    private void ReleaseAllNews() {
        for (int i = 0; i < _newsItemParent.childCount; i++) {
            Destroy(_newsItemParent.GetChild(i).gameObject);
        }

        _newsObjects.Clear();
        parentsCreated.Clear();
        parentIdx = 0;
    }

    public void SetNewsFullInfo(NewsItem newsItem) {
        // Kept so ShareNews can send this item's title and link later.
        _currentNewsItem = newsItem;
        NewsItemInfo info = newsItem.ItemInfo;
        _title.text = info._title;
        // Without a downloaded image, the sprite from the last item shown stays in place.
        if (newsItem.ItemDownloadedImage != null) {
            _image.sprite = newsItem.ItemDownloadedImage;
        }
        _date.text = info._date;
        _description.text = info._content;
        
        GoToNewsInfo();
    }

    public void ShareNews() {
        // Needs SetNewsFullInfo to have run first; the share button is shown only in the detail
        // view.
        DeadMosquito.AndroidGoodies.AGShare.ShareText(_currentNewsItem.ItemInfo._title, _currentNewsItem.ItemInfo._url, true, "Share via...");
    }

    public void GoToNewsList() {
        _newsList.SetActive(true);
        _newsInfo.SetActive(false);
        _shareButton.SetActive(false);
        if (_urlButtonObject != null) {
            Destroy(_urlButtonObject);
        }

        if (_moreNewsButtonObject != null) {
            _moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
        }
    }

    public void GoToNewsInfo() {
        // The content is resized before the detail view is activated.
        _newsContent.Refresh();
        _newsList.SetActive(false);
        _newsInfo.SetActive(true);
        _shareButton.SetActive(true);
    }

    

    public void AddMoreNews() {
        // Does nothing once the last group is shown. Example: three groups, parentIdx moves 0 to 1
        // to 2; at 2 the button is hidden and later calls return.
        if (parentIdx < parentsCreated.Count - 1) {
            // Item height and container height are captured before the new group enlarges the
            // container; Update uses them as the animation end point.
            _newsItemSize = _newsObjects[0].GetComponent<LayoutElement>().minHeight;
            _scrollRectDeltaSizeY = _newsItemParent.GetComponent<RectTransform>().sizeDelta.y;
            _scrollRect.StopMovement();
            // Stopped and disabled so user scrolling does not fight the scripted movement; Update
            // enables it again.
            _scrollRect.enabled = false;
            _moveScrollRect = true;
            parentIdx += 1;
            parentsCreated[parentIdx].SetActive(true);
            if (parentIdx == parentsCreated.Count - 1) {
                _moreNewsButtonObject.gameObject.SetActive(false);
            }

            _newsItemParent.GetComponent<SizeFitter>().Refresh();

            if (_moreNewsButtonObject != null) {
                _moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
            }

            for (int i = 0; i < parentsCreated[parentIdx].transform.childCount; i++) {
                var newsItem = parentsCreated[parentIdx].transform.GetChild(i).GetComponent<NewsItem>();
                newsItem.GetBigTextureNonReadable();
            }
        }
    }

    private void Update() {
        if (_moveScrollRect) {
            // Moves the container up by twice _translateSpeed per second until its local y reaches
            // the old height plus the item height plus that height over 1.55. Example: height 2000
            // and item 200 give a target near 2329.
            if (_newsItemParent.transform.localPosition.y < _scrollRectDeltaSizeY + (_newsItemSize + (_newsItemSize / 1.55f))) {
                _newsItemParent.Translate(new Vector3(0, (_translateSpeed) * Time.deltaTime * 2, 0));
                if (_newsItemParent.transform.localPosition.y >= _scrollRectDeltaSizeY + (_newsItemSize + (_newsItemSize / 1.55f))) {
                    _scrollRect.enabled = true;
                    _moveScrollRect = false;
                }
            }
        }

        // Sets the button height again whenever it differs, so it follows screen height changes
        // while enabled.
        if (_moreNewsButtonObject != null) {
            if (_updateMoreNewsButtonSize) {
                if (_moreNewsButtonObject.GetComponent<LayoutElement>().minHeight != Screen.height / 25f) {
                    _moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
                }
                return;
            }
        }
    }
}
