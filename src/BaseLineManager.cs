/*
 * Downloads a JSON feed from _url once, makes a NewsItem row for each entry under "Baseline", and
 * splits the rows into groups of at most _countLimitPerGroup, with only the first group shown.
 * AddMoreNews reveals the next group, and Update then slides the list upward with scrolling
 * disabled until it reaches a stop height. SetNewsFullInfo fills the detail panel with a chosen
 * item and switches to it, and ShareNews shares that item. A failed or timed-out request leaves
 * _isLoaded false, so the next OnEnable asks again.
 */
using System.Collections.Generic;
using Ucss;
using DeadMosquito.AndroidGoodies;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class BaseLineManager : MonoBehaviour 
{
	[Header("CONTROLS")]
	[SerializeField] private int _countLimitPerGroup = 10;
	private List<GameObject> _newsObjects = new List<GameObject> ();
	/// <summary>
	/// Holds one container per group, in order; right after loading only index 0 is active.
	/// </summary>
	private List<GameObject> parentsCreated = new List<GameObject> ();

	[Header("Page URL")]
	[SerializeField] private string _url;

	[Header("INFO")]
	[SerializeField] private GameObject _newsItemPrefab;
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

	private NewsItem _currentNewsItem;

	[SerializeField] private Transform _descriptionParent;

	private int parentIdx = 0;
	private bool _updateMoreNewsButtonSize;
	private bool _isLoaded;
	private bool _moveScrollRect;
	/// <summary>
	/// Replaced after loading by 2.5 times the first row's minimum height, so a height of 120 gives
	/// 300.
	/// </summary>
	[SerializeField] private float _translateSpeed = 350f;
	/// <summary>
	/// Both values are captured in AddMoreNews before the new group is shown, and Update uses them
	/// to compute its stop height.
	/// </summary>
	private float _newsItemSize;
	private float _scrollRectDeltaSizeY;

	private void OnEnable()
	{
		GetNews ();
		_updateMoreNewsButtonSize = true;
	}

	private void OnDisable()
	{
		GoToNewsList ();
		_updateMoreNewsButtonSize = false;
	}

	private void GetNews()
	{
		if (_isLoaded) {
			return;
		}

		Loading.Instance.DisplayOrHideLoading (true);
		// The result arrives through one of the three callbacks, and each of them hides the
		// loading overlay.
		UCSS.HTTP.GetString (_url, OnTextDownloaded, OnHTTPError, OnHTTPTimeOut, 20);
	}

	private void OnTextDownloaded (string text, string transactionId) 
	{
		// A second request, sent while the first was pending, builds nothing more.
		if (_isLoaded) {
			return;
		}

		var json = JSONNode.Parse (text);

		var group = 0;

		// Groups hold up to _countLimitPerGroup items each. With a limit of 10, 25 items give
		// 3 groups holding 10, 10 and 5, and 5 items give 1.
		if (json ["Baseline"].Count <= _countLimitPerGroup) {
			group = 1;
		} else {
			 group = (json ["Baseline"].Count + _countLimitPerGroup - 1) / _countLimitPerGroup;
		}

		for (int i = 0; i < group ; i++) {
			var newsItemPrefabParent = Instantiate (_newsItemPrefabParent);
			newsItemPrefabParent.transform.SetParent (_newsItemParent);

			if (i == 0) {
				newsItemPrefabParent.SetActive (true);
			} else {
				newsItemPrefabParent.SetActive (false);
			}
			parentsCreated.Add (newsItemPrefabParent);
		}
			
		int count = 0;
		int parentsCtr = 0;

		for (int i = 0; i < json["Baseline"].Count; ++i) 
		{
			NewsItemInfo n = new NewsItemInfo ();

			string title = json ["Baseline"][i]["title"];

			// A title under 50 characters gets a trailing line break; longer titles are kept as
			// they are.
			if (title.Length < 50) {
				n._title = title + "\n";
			} else {
				n._title = title;
			}

			n._thumbUrl = json ["Baseline"] [i] ["image"];
			n._url = json ["Baseline"] [i] ["link"];
			n._date = json ["Baseline"] [i] ["date_posted"];
			n._shortDescription = json ["Baseline"] [i] ["short_desc"];
			n._content = json ["Baseline"] [i] ["content"];

			// count is the number of rows in the current group. When it reaches the limit it
			// resets and parentsCtr moves on, so with a limit of 10, entries 0 to 9 go to group 0
			// and entry 10 starts group 1.
			if (count < _countLimitPerGroup) {
				count++;
				var newsItemPrefab = Instantiate (_newsItemPrefab);
				newsItemPrefab.transform.SetParent (parentsCreated[parentsCtr].transform);
				newsItemPrefab.SetActive (true);

				var newsItem = newsItemPrefab.GetComponent<NewsItem> ();
				newsItem.SetInfo (n);

				// Only rows of the first group load their large texture now; AddMoreNews does the
				// same for each group it reveals.
				if (parentsCtr == 0) {
					newsItem.GetBigTextureNonReadable ();
				}

				_newsObjects.Add (newsItemPrefab);

				if (count >= _countLimitPerGroup) {
					count = 0;
					parentsCtr++;
				}
			}
		}

		_newsItemParent.GetComponent<SizeFitter> ().Refresh ();

		if (_newsObjects.Count > 0) {
			_translateSpeed = parentsCreated [0].transform.GetChild (0).GetComponent<LayoutElement> ().minHeight * 2.5f;
		}
		_moreNewsButtonObject = Instantiate (_moreNewsButtonPrefab);
		_moreNewsButtonObject.transform.SetParent (_newsItemParent);
		// Added after the groups, so it sits last under the list parent; it is shown only when a
		// second group exists.
		_moreNewsButtonObject.SetActive (parentsCreated.Count > 1);
		// The height follows the screen, so 1920 pixels gives 76.8.
		_moreNewsButtonObject.GetComponent<LayoutElement> ().minHeight = Screen.height / 25f;

		Loading.Instance.DisplayOrHideLoading (false);
		_isLoaded = true;
	}

	private void OnHTTPError(string error, string transactionId)
	{
		// _isLoaded stays false, so enabling the page again sends a new request.
		Loading.Instance.DisplayOrHideLoading (false);
	}

	private void OnHTTPTimeOut(string transactionId)
	{
		UCSS.HTTP.RemoveTransaction(transactionId);
		Loading.Instance.DisplayOrHideLoading (false);
	}

	private void ReleaseAllNews()
	{
		for (int i = 0; i < _newsItemParent.childCount; i++) {
			Destroy (_newsItemParent.GetChild (i).gameObject);
		}
		_newsObjects.Clear ();
		parentsCreated.Clear ();
		parentIdx = 0;
	}

	public void SetNewsFullInfo(NewsItem newsItem)
	{
		_currentNewsItem = newsItem;

		NewsItemInfo newItemInfo = newsItem.ItemInfo;
		_title.text = newItemInfo._title;

		if (newsItem.ItemDownloadedImage != null) {
			_image.sprite = newsItem.ItemDownloadedImage;
		}

		_date.text = newItemInfo._date;
		_description.text = newItemInfo._content;

		GoToNewsInfo ();
	}

	public void ShareNews()
	{
		AGShare.ShareText(_currentNewsItem.ItemInfo._title, _currentNewsItem.ItemInfo._url, true, "Share via...");
	}

	public void GoToNewsList()
	{
		_newsList.SetActive (true);
		_newsInfo.SetActive (false);
		_shareButton.SetActive (false);

		if (_urlButtonObject != null) {
			Destroy (_urlButtonObject);
		}

		if (_moreNewsButtonObject != null) {
			_moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
		}
	}

	public void GoToNewsInfo()
	{
		_newsContent.Refresh ();

		_newsList.SetActive (false);
		_newsInfo.SetActive (true);
		_shareButton.SetActive (true);
	}

	public void AddMoreNews()
	{
		// Returns once the last group is visible; with 3 groups, that is when parentIdx is 2.
		if (parentIdx >= parentsCreated.Count - 1) {
			return;
		}

		// Measured before the new group is shown, so the stop height in Update is based on the
		// list's earlier size.
		_newsItemSize = _newsObjects[0].GetComponent<LayoutElement> ().minHeight;
		_scrollRectDeltaSizeY = _newsItemParent.GetComponent<RectTransform> ().sizeDelta.y;

		_scrollRect.StopMovement ();
		// Stopping and disabling the scroll rect keeps its own motion from acting on the list
		// while Update moves it.
		_scrollRect.enabled = false;

		_moveScrollRect = true;

		parentIdx++;
		parentsCreated [parentIdx].SetActive (true);

		if (parentIdx == parentsCreated.Count - 1) {
			_moreNewsButtonObject.gameObject.SetActive (false);
		}
		_newsItemParent.GetComponent<SizeFitter> ().Refresh ();

		if (_moreNewsButtonObject != null) {
			_moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
		}

		for (int i = 0; i < parentsCreated [parentIdx].transform.childCount; i++) {
			var newsItem = parentsCreated [parentIdx].transform.GetChild (i).GetComponent<NewsItem> ();
			newsItem.GetBigTextureNonReadable ();
		}
	}

	private void Update()
	{
		if (_moveScrollRect) 
		{
			// The stop height is sizeDelta.y plus the row height times 1 + 1/1.55, so a size of
			// 800 and a row of 100 give 964.5. Each frame moves the list up by twice
			// _translateSpeed times deltaTime, and the frame that reaches or passes the stop
			// height re-enables scrolling.
			if (_newsItemParent.transform.localPosition.y < _scrollRectDeltaSizeY + (_newsItemSize + (_newsItemSize / 1.55f))) {

				_newsItemParent.Translate (new Vector3 (0, _translateSpeed * Time.deltaTime * 2));

				if (_newsItemParent.transform.localPosition.y >= _scrollRectDeltaSizeY + (_newsItemSize + (_newsItemSize / 1.55f))) 
				{
					_scrollRect.enabled = true;
					_moveScrollRect = false;
				}
			} 
		}

		// While the page is enabled, keeps the button at a 25th of the current screen height,
		// which may change, for example after a rotation.
		if (_moreNewsButtonObject != null && _updateMoreNewsButtonSize && _moreNewsButtonObject.GetComponent<LayoutElement>().minHeight != Screen.height / 25f){
			_moreNewsButtonObject.GetComponent<LayoutElement>().minHeight = Screen.height / 25f;
		}
	}
}
