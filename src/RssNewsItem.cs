/*
 * Shows a news entry's title and date in two Text fields and keeps the title, link and date behind
 * read-only properties for other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class RssNewsItem : MonoBehaviour {

	private string _url;
	private string _title;
	private string _date;

	[SerializeField] private Text _titleText;
	[SerializeField] private Text _dateText;

	public string URL { get { return _url; } }
	public string Title { get { return _title; } }
	public string Date { get { return _date; } }

	public void SetInfo(string title, string url, string date)
	{
		_titleText.text = title;
		_dateText.text = date;

		_title = title;
		_url = url;
		_date = date;
	}

}
