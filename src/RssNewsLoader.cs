/*
 * Shows feed items as a list, and one item's page in a UniWebView. LoadRssData hides the loading
 * text and clones _rssNewsItem once per item under _rssNewsItemParent. UpdateAndLoadWebView swaps
 * the list and scroll bar for the header and web view, and BackToNewsListing swaps them back.
 * OnDisable returns to the list and destroys the rows, so the next LoadRssData starts from an
 * empty list.
 */
using UnityEngine;
using UnityEngine.UI;

public class RssNewsLoader : MonoBehaviour 
{
	[SerializeField]
	RssNewsItem _rssNewsItem;

	[SerializeField]
	RectTransform _rssNewsItemParent;

	[SerializeField]
	UniWebView _uniWebView;

	[SerializeField]
	Text _date;

	[SerializeField]
	GameObject _header;

	[SerializeField]
	Text _loadingText;

	[SerializeField]
	GameObject _scrollBar;

	public void LoadRssData(RssReader.channel channelEntries)
	{
		_loadingText.gameObject.SetActive(false);
		int count = 0;
		foreach(RssReader.Item item in channelEntries.items)
		{
			RssNewsItem rssNewsItem = RssNewsItem.Instantiate(_rssNewsItem);
			rssNewsItem.SetInfo(item.title, item.link, item.date);
			rssNewsItem.gameObject.SetActive(true);

			rssNewsItem.transform.SetParent(_rssNewsItemParent);
			// Rows alternate by position: rows 0, 2 and 4 get the darker 0.07 gray, and odd rows
			// get 0.125.
			if(count % 2 == 0)
				rssNewsItem.GetComponent<Image>().color = new Color(0.07f, 0.07f, 0.07f);
			else
				rssNewsItem.GetComponent<Image>().color =  new Color(0.125f, 0.125f, 0.125f);
			count++;
		}

	}

	public void OnDisable()
	{
		_loadingText.gameObject.SetActive(true);
		BackToNewsListing();
		// Destroy waits until the end of the frame, so childCount stays fixed during the loop and
		// every row is reached.
		for(int i=0; i < _rssNewsItemParent.childCount; ++i)
		{
			Transform t = _rssNewsItemParent.GetChild(i);
			if(t != null)
			{ 
				Destroy(t.gameObject);
			}
		}
	}

	public void UpdateAndLoadWebView(RssNewsItem rssNewsItem)
	{
		_scrollBar.SetActive(false);
		_header.SetActive(true);
		_rssNewsItemParent.gameObject.SetActive(false);
		_date.text = rssNewsItem.Date;
		_uniWebView.backButtonEnable = false;
		_uniWebView.SetSpinnerLabelText("Please wait...");
		// Set some insets.
		int height = Screen.height / 5;
		_uniWebView.insets = new UniWebViewEdgeInsets(height, 0, 0, 0);
		// Show the web view.
		_uniWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
		// Load a url to the web view.
		_uniWebView.Load(rssNewsItem.URL);
	}

	public void BackToNewsListing()
	{
		_scrollBar.SetActive(true);
		_rssNewsItemParent.gameObject.SetActive(true);
		_header.SetActive(false);
		_uniWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}
}
