using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a news feed list. It shows the story's title, date and short description, and
/// downloads the story's image when asked.
/// </summary>
public class NewsItem : MonoBehaviour
{
	[SerializeField] private Text _title;
	[SerializeField] private Text _date;
	[SerializeField] private Text _shortDescription;
	[SerializeField] private Image _image;

	private NewsItemInfo _itemInfo;
	private Sprite _itemDownloadedImage;

	public NewsItemInfo ItemInfo { get { return _itemInfo; } }

	/// <summary>
	/// Null until GetBigTextureNonReadable has downloaded the image.
	/// </summary>
	public Sprite ItemDownloadedImage { get { return _itemDownloadedImage; } }

	public void SetInfo(NewsItemInfo info)
	{
		_itemInfo = info;
		_title.text = info._title;
		_date.text = info._date;
		_shortDescription.text = info._shortDescription;
	}

	public void GetBigTextureNonReadable()
	{
		StartCoroutine(_GetBigTextureNonReadable());
	}

	/// <summary>
	/// On a failed download the row keeps its placeholder image.
	/// </summary>
	private IEnumerator _GetBigTextureNonReadable()
	{
		WWW www = new WWW(_itemInfo._thumbUrl);
		yield return www;

		if (www.error == null)
		{
			Texture2D texture = www.textureNonReadable;
			_itemDownloadedImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
			_image.sprite = _itemDownloadedImage;
		}
	}
}
