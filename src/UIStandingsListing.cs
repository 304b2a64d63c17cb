using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Scroll container for the standings rows. Like UITeamListing, it lists the teams on enable, best
/// win percentage first, and clears the rows on disable.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UIStandingsListing : MonoBehaviour 
{
    [SerializeField]
    private UIStandingsItem itemPrefab;

    private void OnEnable()
    {
        PopulateList();
    }

    private void OnDisable()
    {
        CleanList();
    }

    void PopulateList()
    {
        StandingsPage sPage = GetComponentInParent<StandingsPage>();

        CleanList();

        var teams = sPage.MainScripReferece.Teams.OrderByDescending(o => o.percentage).ToList();

        foreach (var team in teams)
        {
            UIStandingsItem item = Instantiate(itemPrefab);
            item.Data = team;
            item.transform.SetParent(GetComponentInChildren<VerticalLayoutGroup>().transform);
            item.gameObject.SetActive(true);
        }

        // Every team carries the same last_update, so the first one gives the label.
        if (teams.Count > 0)
        {
            sPage.GetComponentInChildren<UITeamPage_LastUpdate>().SetText(teams[0].last_update);
        }
    }

    void CleanList()
    {
        foreach (Transform t1 in transform)
        {
            foreach (Transform t2 in t1)
            {
                if (t2.GetComponent<UIStandingsItem>())
                {
                    Destroy(t2.gameObject);
                }
            }
        }
    }
}
