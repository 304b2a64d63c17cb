/*
 * On every enable, downloads the RSS feed from _url. On success it builds the reader from the URL
 * and then overwrites the cached file at the PathHelper path with the downloaded bytes; on failure
 * it builds the reader from that cached file. The parsed rows are passed to the RssNewsLoader.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RssContentLoader : MonoBehaviour 
{
	[SerializeField] private string _url;
	[SerializeField] private RssNewsLoader _rssNewsLoader;
	private RssReader rssReader;

	private bool _isInitialized;

	private void OnEnable()
	{
		StartCoroutine (_GETRssData (_url));
	}

	private IEnumerator _GETRssData(string url)
	{
		WWW www = new WWW (url);
		yield return www;

		if (www.error != null) 
		{
			//Load Local Content
            LoadRssInfo (false);

            Debug.Log("Load Local");
		} 
		else 
		{
			//Load Online Content
			LoadRssInfo(true);
			UpdateLocallySavedXmlFile (www);

            Debug.Log("Load Latest");
        }
    }

	private void LoadRssInfo(bool isConnectedToInternet)
	{
		// The reader receives a location, the URL or the cache path, rather than the downloaded
		// text.
		rssReader = new RssReader (isConnectedToInternet ? _url : PathHelper.ExternalQUAVITIAFantasyNews);
		_rssNewsLoader.LoadRssData (rssReader.rowNews);
	}

	private void UpdateLocallySavedXmlFile(WWW file)
	{
		// FileMode.Create replaces any earlier cached file.
		FileStream stream = new FileStream (PathHelper.ExternalQUAVITIAFantasyNews, FileMode.Create, FileAccess.ReadWrite);
		stream.Write (file.bytes, 0, file.bytes.Length);
		stream.Close ();
	}
}
