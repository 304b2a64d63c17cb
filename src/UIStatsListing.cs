/*
 * Shows the top players for one stat at a time. OnEnable lists by points and titles the page
 * POINTS. NextList and PreviousList move currentDisplayIndex around 0, 1 and 2, then rebuild the
 * rows for points, rebounds or assists and retitle the page. Each rebuild destroys the old rows,
 * adds at most ten new ones, and resets the page's scroll bar a tenth of a second later. OnDisable
 * removes the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class UIStatsListing : MonoBehaviour
{
	[SerializeField]
	UIStatItem itemPrefab;

	StatsPage page;
    int currentDisplayIndex;

	/// <summary>
	/// Each enable rebuilds the points list and starts the index and title again at points.
	/// </summary>
	void OnEnable()
	{
		currentDisplayIndex = 0;
		PopulateList();
		SetListTitle();
	}

	void OnDisable()
	{
		CleanList();
	}

    public void NextList()
    {
        // Cycles forward, so from 2, assists, the next list is 0, points.
        if (currentDisplayIndex < 2)
        {
            currentDisplayIndex++;
        }
        else
        {
            currentDisplayIndex = 0;
        }
        PopulateListWithDisplayIndex(currentDisplayIndex);
        SetListTitle();
    }

    public void PreviousList()
    {
        if (currentDisplayIndex > 0)
        {
            currentDisplayIndex--;
        }
        else
        {
            // Cycles backward, so from 0, points, the previous list is 2, assists.
            currentDisplayIndex = 2;
        }
        PopulateListWithDisplayIndex(currentDisplayIndex);
        SetListTitle();
    }

    void SetListTitle()
    {
        page = GetComponentInParent<StatsPage>();
        string displayData = string.Empty;
        switch (currentDisplayIndex)
        {
            case 0:
                displayData = "POINTS";
                break;
            case 1:
                displayData = "REBOUNDS";
                break;
            case 2:
                displayData = "ASSISTS";
                break;
            default:
                displayData = "POINTS";
                break;
        }
        // Only the page's children and grandchildren are searched; break ends only the inner loop,
        // so each panel's first title label gets the text.
        foreach (Transform panel in page.transform)
        {
            foreach (Transform text in panel)
            {
                if (text.GetComponent<UIStatListTitle>())
                {
                    text.GetComponent<UIStatListTitle>().SetText(displayData);
                    break;
                }
            }
        }
    }

	void CleanList()
	{
		// Only UIStatItem objects two levels below this object are destroyed. Destroy takes effect
		// at frame end, so the old rows stay in the hierarchy until then.
		foreach(Transform panel in transform)
		{
			foreach(Transform child in panel)
			{
				if(child.GetComponent<UIStatItem>())
				{
					Destroy(child.gameObject);
				}
			}
		}
	}

	void PopulateList()
	{
		page = GetComponentInParent<StatsPage>();
		CleanList();
		// Players with zero points are left out; the rest are ordered by points, highest first.
		List<UIPlayerData> datas = 	page.MainScripReferece.Players.OrderByDescending(o=>o.points).Where(o=>o.points!=0).ToList();
		int count = 0;
		foreach(UIPlayerData data in datas)
		{
			count++;
			UIStatItem statItem = Instantiate (itemPrefab);
			statItem.gameObject.SetActive(true);
			statItem.Data = data;
			statItem.transform.SetParent (GetComponentInChildren<VerticalLayoutGroup> ().transform);

		    // count rises before this check, so the tenth row is added and then the loop stops; 25
		    // eligible players give 10 rows, and 4 give 4.
		    if (count >= 10) break;
    	}	
		// Invoke finds ResetScrollView by its name string, so renaming that method stops the reset
		// without a compile error.
		Invoke ("ResetScrollView", 0.1f);
	}

    void PopulateListWithDisplayIndex(int index)
    {
        page = GetComponentInParent<StatsPage>();
        CleanList();

        List<UIPlayerData> datas = new List<UIPlayerData>();
        switch (index)
        {
            case 0:
                datas =     page.MainScripReferece.Players.OrderByDescending(o=>o.points).Where(o=>o.points!=0).ToList();
                break;
            case 1:
                datas =     page.MainScripReferece.Players.OrderByDescending(o=>o.rebounds).Where(o=>o.rebounds!=0).ToList();
                break;
            case 2:
                datas =     page.MainScripReferece.Players.OrderByDescending(o=>o.assist).Where(o=>o.assist!=0).ToList();
                break;
            default:
                datas =     page.MainScripReferece.Players.OrderByDescending(o=>o.points).Where(o=>o.points!=0).ToList();
                break;
        }

        int count = 0;
        foreach (UIPlayerData data in datas)
        {
            count++;
            UIStatItem statItem = Instantiate(itemPrefab);
            statItem.gameObject.SetActive(true);
            // DisplayIndex is set before Data because the Data setter draws the row at once.
            statItem.DisplayIndex = index;
            statItem.Data = data;
            statItem.transform.SetParent(GetComponentInChildren<VerticalLayoutGroup>().transform);

            if (count >= 10) break;
        }
        Invoke("ResetScrollView", 0.1f);
    }

	void ResetScrollView()
	{
		page = GetComponentInParent<StatsPage>();
		// Moves the first Scrollbar under the page to value 1, its maximum end.
		page.GetComponentInChildren<Scrollbar> ().value = 1f;
	}
}
