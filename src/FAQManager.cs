/*
 * Builds a collapsible FAQ list from a JSON TextAsset. Enabling the page parses the asset's "list"
 * array into titles and descriptions, then spawns one FAQContent per entry under _faqParent, using
 * the entry's list index as its ID. Tapping an item closes the one opened last and opens the
 * tapped one. Disabling the page destroys the items and clears the parsed data, so each enable
 * rebuilds from the asset.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class FAQManager : UIFantasyPage {

	[SerializeField]
	private FAQContent _faqContentPrefab;

	[SerializeField]
	private TextAsset _faqContent;

	[SerializeField]
	private Transform _faqParent;

	private List<FAQContent> _faqContentList = new List<FAQContent> ();
	private List<ContentPageData> _contentPageList = new List<ContentPageData> ();
	/// <summary>
	/// Starts at 0 and is not reset on disable. Tapping the item that is already open closes it and
	/// then reopens it, so it stays open.
	/// </summary>
	private int _currentlyOpenContentIdx;
	private bool _parsed;

	private void OnEnable () {
		if (!_parsed) 
			ParseContent ();

		CreateFAQItems ();
	}

	private void OnDisable () {
		DestroyAllPages ();
	}

	
	private void ParseContent () {
		var arrList = JSONNode.Parse (_faqContent.text);

		for (int i = 0; i < arrList["list"].AsArray.Count; i++) {
			var contentData = new ContentPageData ();
				contentData._title = arrList["list"][i]["title"];
				contentData._description = arrList["list"][i]["description"];
			_contentPageList.Add (contentData);
		}

		_parsed = true;
	}

	private void CreateFAQItems () {

		for (int i = 0; i < _contentPageList.Count; i++) {
			var faqContent = Instantiate (_faqContentPrefab);
			faqContent.SetInfo (i, _contentPageList[i]._title, _contentPageList[i]._description);
			faqContent.transform.SetParent (_faqParent);
			faqContent.gameObject.SetActive (true);

			_faqContentList.Add (faqContent);
		}

	}

	public void OnTap (FAQContent fcId) {
		DisablePage (_currentlyOpenContentIdx);
		_faqContentList[fcId.ID].Open ();

		_currentlyOpenContentIdx = fcId.ID;
	}

	private void DisablePage (int fcId) {
		if (_faqContentList[fcId] != null)
			_faqContentList[fcId].Close ();
	}

	private void DestroyAllPages () {
		 // Destroy waits until the end of the frame, so childCount stays fixed and forward
		 // indexing reaches every child, including any not spawned here.
		 for (int i = 0; i < _faqParent.childCount; i++) {
			Transform f = _faqParent.GetChild(i);
			Destroy (f.gameObject);
		}
		_contentPageList.Clear ();
		_faqContentList.Clear ();

		_parsed = false;
	}

	
}
