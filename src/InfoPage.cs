/*
 * Shows a paged info or how-to-play screen built from a JSON TextAsset in English or Tagalog.
 * ParseContent fills `_contentPageList` from the JSON "list" array, and CreateContentPages turns
 * it into page objects under `_pagesParent` plus carousel icons. It builds them only once and
 * later just rewrites their text. The buttons, icons and Update all read `_currentPageIdx`, and
 * Update slides `_pagesParent` toward that page every frame. In how-to-play mode OnEnable builds
 * nothing, so LoadContent must be called, and a web view playing a video is shown only while the
 * first page is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class InfoPage : UIFantasyPage
{
    [SerializeField]
    private TextAsset _contentEnglish;
    [SerializeField]
    private TextAsset _contentTagalog;
	[SerializeField]
	private RectTransform _pagesParent;
	[SerializeField]
	private ContentPage _pageContentPrefab;
	[SerializeField]
	private ScrollRectController _scrollController;
	[SerializeField]
	private GameObject _previousButton;
	[SerializeField]
	private GameObject _nextButton;
	[SerializeField]
	private GameObject _localizationPanel;
	[SerializeField]
	private ContentCarouselManager _carouselManager;

	/// <summary>
	/// Set once pages exist, and cleared only by DestroyAllPages, so later builds reuse the
	/// existing page objects.
	/// </summary>
	private bool _parsed = false;
	private bool _hasPagesBeenCreated = false;
	private int _currentPageIdx;
	private bool _isDragging;

	/// <summary>
	/// Screen size as recorded in Start, and not updated on rotation.
	/// </summary>
	private int _width;
	private int _height;

	/// <summary> Determines whether the page is how to play or not. </summary>
	[SerializeField]
	private bool _isHowToPlay = false;

	private ScreenOrientation _currentOrientation;

    //How to play
    private GameObject _uniwebViewGameObject;
    [SerializeField]
    private GameObject _uniwebViewPrefab;

    [SerializeField]
    private string _englishVideoURL;

    [SerializeField]
    private string _taglishVideoURL;

    private bool _isEnglish;

    #region Content
	private List<ContentPageData> _contentPageList = new List<ContentPageData>();
    #endregion

    #region Fields
    private List<RectTransform> _contentPages = new List<RectTransform>();
    #endregion

	void Start()
	{
		// Unsubscribed in OnDestroy so the static event does not keep calling a destroyed page.
		DeviceChange.OnOrientationChange += OnOrientationChanged;

		_width = Screen.width;
		_height = Screen.height;
	}

	private void OnDestroy()
	{
		DeviceChange.OnOrientationChange -= OnOrientationChanged;
	}

	/// <summary>
	/// Resizes every child of `_pagesParent` for the new orientation. Each child needs a
	/// LayoutElement.
	/// </summary>
	private void OnOrientationChanged(ScreenOrientation orientation)
	{
		Debug.Log("Current screen orientation: " + orientation + " width: " + _width + " height: " + _height);

		_currentOrientation = orientation;

		for (int i = 0; i < _pagesParent.childCount; i++)
		{
			LayoutElement layoutElement = _pagesParent.GetChild(i).GetComponent<LayoutElement>();
			SetPageWidth(layoutElement);
		}
	}

	private void SetPageWidth(LayoutElement layoutElement)
	{
		// Landscape uses the recorded height, so if Start ran in portrait at 1080x1920, a
		// landscape page gets 1920. Other orientations, such as face up, leave the width
		// unchanged.
		if ((_currentOrientation == ScreenOrientation.Portrait) || (_currentOrientation == ScreenOrientation.PortraitUpsideDown))
		{
			layoutElement.preferredWidth = _width;
		}
		else if ((_currentOrientation == ScreenOrientation.LandscapeLeft) || (_currentOrientation == ScreenOrientation.LandscapeRight))
		{
			layoutElement.preferredWidth = _height;
		}
		
		Debug.Log("PrefferedWidth: " + layoutElement.preferredWidth);
	}

	private void OnEnable()
	{
		// How-to-play content is built only through LoadContent, which also picks the language and
		// the video.
		if (_isHowToPlay == true)
		{
            return;
		}

		// Always parses the English content here.
		ParseContent(true);
		CreateContentPages();
	}

    /// <summary>
    /// Replaces any current web view with a new one under this page, sized by the inset handlers,
    /// and loads the video URL for the chosen language. Without a prefab it does nothing.
    /// </summary>
    private void LoadVideo(bool isEnglish)
    {
        if (_uniwebViewPrefab == null)
        {
            return;
        }

        RemoveVideo();

        _uniwebViewGameObject = GameObject.Instantiate(_uniwebViewPrefab);

        _uniwebViewGameObject.transform.parent = gameObject.transform;

        UniWebView uniwebView = _uniwebViewGameObject.GetComponent<UniWebView>();

        uniwebView.SetShowSpinnerWhenLoading(true);
        uniwebView.SetSpinnerLabelText("Loading...");
        uniwebView.zoomEnable = true;

        uniwebView.InsetsForScreenOreitation += PortraitInsets;
        uniwebView.InsetsForScreenOreitation += LandscapeInsets;

        string url = string.Empty;

        if (isEnglish == true)
        {
            url = _englishVideoURL;
        }
        else
        {
            url = _taglishVideoURL;
        }

        uniwebView.Load(url);
        uniwebView.Show(true, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    UniWebViewEdgeInsets PortraitInsets(UniWebView uniwebView, UniWebViewOrientation orientation)
    {
        // Insets depend on screen height: at 1920 px the top is 192 and the bottom 384, with 2 px
        // on each side.
        int insetSize = Screen.height / 10;

        UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(insetSize, 2, insetSize * 2, 2);
        return insets;
    }

    UniWebViewEdgeInsets LandscapeInsets(UniWebView uniwebView, UniWebViewOrientation orientation)
    {
        int insetSize = Screen.height / 10;

        UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(insetSize, 2, insetSize * 2, 2);
        return insets;
    }

    private void RemoveVideo()
    {
        GameObject.Destroy(_uniwebViewGameObject);
    }

    /// <summary>
    /// Resets to page 0, which also loads the video, then parses the chosen language and builds or
    /// refreshes the pages. The first page's scrollbar is hidden, so each page prefab needs a
    /// direct child named "Scrollbar".
    /// </summary>
    public void LoadContent(bool isEnglish)
    {
        _isEnglish = isEnglish;

        GoBackToFirstPage();

        ParseContent(isEnglish);

        if (_isHowToPlay == true)
        {
            _localizationPanel.SetActive(false);
        }

        CreateContentPages();

        if (_contentPages.Count > 0)
        {
            GameObject scrollbar = _contentPages[0].FindChild("Scrollbar").gameObject;
            scrollbar.SetActive(false);
        }
    }

	/// <summary>
	/// Puts back the language panel that LoadContent hid, and closes the video.
	/// </summary>
	private void OnDisable()
	{
        if (_isHowToPlay == true)
        {
            _localizationPanel.SetActive(true);
            RemoveVideo();
        }
	}

	private void GoBackToFirstPage()
	{
		_currentPageIdx = 0;
		_previousButton.SetActive(false);
		_nextButton.SetActive(true);

        LoadVideo(_isEnglish);
	}

	/// <summary>
	/// Does nothing on the first page, so no sound plays there. Reaching page 0 loads the video
	/// again and hides the back button.
	/// </summary>
	public void GoToPreviousPage()
	{
		if (_currentPageIdx > 0)
		{
			SoundManager.Instance.PlayNormalButtonSound();

			_currentPageIdx--;

			_carouselManager.GoToIcon(_currentPageIdx);

			if (_nextButton.activeSelf == false)
			{
				_nextButton.SetActive(true);
			}

			if (_currentPageIdx == 0)
			{
                LoadVideo(_isEnglish);
				_previousButton.SetActive(false);
			}
		}
	}

	public void GoToNextPage()
	{
        // The video is closed before the bounds check, so it closes even when already on the last
        // page.
        if (_isHowToPlay == true)
        {
            RemoveVideo();
        }
        // A move is made only when a later page exists. Reaching the last page hides the next
        // button.
        if (_currentPageIdx < _contentPages.Count - 1)
		{
			SoundManager.Instance.PlayNormalButtonSound();
			
			_currentPageIdx++;

			_carouselManager.GoToIcon(_currentPageIdx);

			if (_previousButton.activeSelf == false)
			{
				_previousButton.SetActive(true);
			}

			if (_currentPageIdx == _contentPages.Count - 1)
			{
				_nextButton.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Jumps to the icon's page and sets the buttons by where it lands. With 5 pages, icon 4 is the
	/// last page, so next is hidden. Icon 0 loads the video, and a middle page closes it. With a
	/// single page, index 0 takes the first-page branch.
	/// </summary>
	public void GoToPageByIcon(CarouselIcon carouselIcon)
	{
		_currentPageIdx = carouselIcon.CarouselNumber;
		_carouselManager.GoToIcon(_currentPageIdx);

		if ((_currentPageIdx > 0) && (_currentPageIdx < _contentPages.Count - 1))
		{
            RemoveVideo();

            if (_nextButton.activeSelf == false)
			{
                _nextButton.SetActive(true);
			}

			if (_previousButton.activeSelf == false)
			{
                _previousButton.SetActive(true);
			}
		}
        else if (_currentPageIdx == 0)
		{
            LoadVideo(_isEnglish);
            _previousButton.SetActive(false);
            if (_nextButton.activeSelf == false)
            {
                _nextButton.SetActive(true);
            }
		}
		else if (_currentPageIdx == _contentPages.Count - 1)
		{
            RemoveVideo();

            if (_nextButton.activeSelf == true)
            {
                _nextButton.SetActive(false);
            }

            if (_previousButton.activeSelf == false)
            {
                _previousButton.SetActive(true);
            }
		}
	}

	public void OnStartDragging()
	{
		_isDragging = true;
	}

	public void OnEndDragging()
	{
		_isDragging = false;
	}

	private void Update()
	{
		// The offset is the negative of the current page's x position, so that page is moved to
		// the parent's origin. The index must be within `_contentPages`.
		if (_hasPagesBeenCreated == true)
		{
			_scrollController.LerpPosition (_pagesParent, -_contentPages [_currentPageIdx].localPosition.x);
		}
	}

	/// <summary>
	/// Reads `title` and `description` from each element of the JSON "list" array. The list is
	/// cleared first, so a second parse replaces the data and does not append to it.
	/// </summary>
	private void ParseContent(bool isEnglish)
	{
        _contentPageList.Clear ();

        string jsonData = string.Empty;

        if (isEnglish == true)
        {
            jsonData = _contentEnglish.text;
        }
        else
        {
            jsonData = _contentTagalog.text;
        }

		JSONNode data = JSONNode.Parse(jsonData);
		
		for (int ctr = 0; ctr < data["list"].AsArray.Count; ctr++)
		{
			ContentPageData contentPageData = new ContentPageData ();
			contentPageData._title = data ["list"] [ctr] ["title"];
			contentPageData._description = data ["list"] [ctr] ["description"];
			_contentPageList.Add (contentPageData);
		}
	}

    private void CreateContentPages()
    {
        // Only the text is refreshed, matching pages by index, so the newly parsed list needs at
        // least as many entries as there are pages.
        if (_hasPagesBeenCreated == true)
        {
            for (int i = 0; i < _contentPages.Count; i++)
            {
                _contentPages[i].GetComponent<ContentPage>().SetInfo(_contentPageList[i]._title, _contentPageList[i]._description);
            }

            return;
        }

        int idx = 0;

        //Create page content 
        foreach (ContentPageData contentPageData in _contentPageList)
        {
            idx++;

            ContentPage contentPage = Instantiate(_pageContentPrefab);
            contentPage.SetInfo(contentPageData._title, contentPageData._description);
            // New pages take the current screen width, whatever the orientation.
            contentPage.GetComponent<LayoutElement>().preferredWidth = Screen.width;
            contentPage.transform.SetParent(_pagesParent);
            contentPage.gameObject.name = "Page " + idx;

            _contentPages.Add(contentPage.GetComponent<RectTransform>());
        }

        //carousel
        _carouselManager.CreateCarouselIcons(_contentPages.Count);
        _carouselManager.GoToIcon(_currentPageIdx);

        _hasPagesBeenCreated = true;
    }

	private void DestroyAllPages()
	{
		// Destroy takes effect after the frame, so childCount stays the same while this loop runs.
		for (int i = 0; i < _pagesParent.childCount; i++)
		{
			GameObject page = _pagesParent.GetChild (i).gameObject;

			if (page != null)
			{
				Destroy (page);
			}
		}

		_carouselManager.DestroyCarouselIcons ();

		_contentPages.Clear ();

		_hasPagesBeenCreated = false;
	}
}
