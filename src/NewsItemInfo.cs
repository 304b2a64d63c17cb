/// <summary>
/// One story read from a news feed: title, image and link URLs, date, short description and
/// full content.
/// </summary>
public class NewsItemInfo
{
	public string _title;
	public string _thumbUrl;
	public string _url;
	public string _date;
	public string _shortDescription;
	public string _content;
}
