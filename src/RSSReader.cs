/*
 * Loads the XML at feedURL during construction and fills rowNews. It takes the last rss child of
 * the document and the last channel under it, and copies the channel title, link and description.
 * It then adds one Item per item element in document order, turning pubDate into a short date
 * string. All work happens in the constructor, so a feed that cannot be read or parsed throws
 * there.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

public class RssReader
{
	private XmlTextReader rssReader;
	private XmlDocument rssDoc;
	private XmlNode nodeRss;
	private XmlNode nodeChannel;
	private XmlNode nodeItem;
	/// <summary>
	/// The parsed result: channel fields plus one Item per feed item.
	/// </summary>
	public channel rowNews;

	public RssReader (string feedURL)
	{
		rowNews = new channel ();
		rowNews.items = new List<Item> ();
		rssReader = new XmlTextReader(feedURL);
		// Both resolvers are null, so external resources such as a DTD are not fetched while
		// loading.
		rssReader.XmlResolver = null;
		rssDoc = new XmlDocument ();
		rssDoc.XmlResolver = null;
		rssDoc.Load (rssReader);
		rssReader.Close ();

		for (int i = 0; i < rssDoc.ChildNodes.Count; i++)
		{
			if (rssDoc.ChildNodes [i].Name == "rss")
			{
				nodeRss = rssDoc.ChildNodes [i];
			}
		}

		// If no rss element was found, nodeRss is still null here and this loop throws
		// NullReferenceException.
		for (int j = 0; j < nodeRss.ChildNodes.Count; j++)
		{
			if (nodeRss.ChildNodes [j].Name == "channel")
			{
				nodeChannel = nodeRss.ChildNodes [j];
			}
		}

		rowNews.title = nodeChannel["title"].InnerText;
		rowNews.link = nodeChannel["link"].InnerText;
		rowNews.description = nodeChannel["description"].InnerText;
		
		for (int i = 0; i < nodeChannel.ChildNodes.Count; i++)
		{
			if (nodeChannel.ChildNodes [i].Name == "item")
			{
				nodeItem = nodeChannel.ChildNodes [i];
				Item item = new Item ();
				item.title = nodeItem ["title"].InnerText;
				item.link = nodeItem ["link"].InnerText;
				string str = nodeItem ["pubDate"].InnerText;
				// The feed's date is parsed in the invariant culture, as RSS writes it; the stored
				// date is the short date string in the device culture.
				DateTime time = DateTime.Parse (str, System.Globalization.CultureInfo.InvariantCulture);
				item.date = time.ToShortDateString();
				rowNews.items.Add (item);
			}
		}
	}

	public class channel
	{
		public string title;
		public string link;
		public string description;
		public List<Item> items;
	}

	public class Item
	{
		public string title;
		public string link;
		public string date;
	}

}
