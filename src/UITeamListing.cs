/*
 * Fills a scroll list with team rows whenever it is enabled and clears it when disabled. Teams
 * come from the parent TeamPage's reference, sorted by name, and are paired two per UITeamItem
 * under the child VerticalLayoutGroup. CleanList destroys the UITeamItem objects among
 * grandchildren and then asks Unity to unload unused assets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UITeamListing : UIScrollView
{
    [SerializeField]
    private UITeamItem itemPrefab;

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
        TeamPage tPage = GetComponentInParent<TeamPage>();

        // Clearing first keeps rows from an earlier fill from staying alongside the new ones.
        CleanList();

        var teams = tPage.MainScripReferece.Teams.OrderBy(o => o.name).ToList();

        var iterator = 0;
        // The loop runs ceil(count / 2) times. With 6 teams, rows use indices 0/1, 2/3 and 4/5. With
        // an odd count the last row shows its left team only.
        for (var i = 0; i < teams.Count * 0.5; i++)
        {
            UITeamItem item = Instantiate(itemPrefab);
            item.Team1Data = teams[i + iterator];
            if (i + iterator + 1 < teams.Count)
            {
                item.Team2Data = teams[i + (iterator + 1)];
            }
            else
            {
                item.GetComponentInChildren<UITeamItem_TeamRight>().gameObject.SetActive(false);
            }
            
            item.transform.SetParent(GetComponentInChildren<VerticalLayoutGroup>().transform);
            item.gameObject.SetActive(true);

            iterator++;
        }
    }

    void CleanList()
    {
        //remove childs
        foreach (Transform t1 in transform)
        {
            foreach (Transform t2 in t1)
            {
                if (t2.GetComponent<UITeamItem>())
                {
                    // Destroy takes effect at the end of the frame, so removed rows still exist
                    // for the rest of this one.
                    Destroy(t2.gameObject);
                }
            }
        }

        Resources.UnloadUnusedAssets();
    }
}
