/*
 * Builds the path of the locally cached news file: persistentDataPath on iOS, its parent folder on
 * Android, and streamingAssetsPath elsewhere.
 */
using UnityEngine;

public static class PathHelper 
{
	private const string EXTERNAL_QUAVITIA_FANTASY_NEWS = "LatestNews.xml";

	public static string Path
	{
		get 
		{		
			switch (Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				return Application.persistentDataPath;
			case RuntimePlatform.Android:
				string path = Application.persistentDataPath;
				// Cuts off the last path segment, so /a/b/files becomes /a/b.
				path = path.Substring(0, path.LastIndexOf('/')); 
				return path;
			default:
				return Application.streamingAssetsPath;
			}					
		}
	}
	
	public static string ExternalQUAVITIAFantasyNews 
	{ 
		get { return string.Format("{0}/{1}", Path, EXTERNAL_QUAVITIA_FANTASY_NEWS); }
	}
}
