/*
 * Fills a team detail view from Data each time it is enabled, so Data must be set before enabling.
 * It writes the governor, coaches, address, contact number and website in upper case into child
 * labels found by type. It then builds the logo sprite from a texture in Resources/TeamLogos named
 * by the team's image number. Finally it rebuilds the player list: existing UIPlayerItem rows are
 * destroyed, then one row is created for each player whose team_image_number matches, with
 * alternating dark grey backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UITeamPreview : MonoBehaviour
{
    [SerializeField]
    private UIPlayerItem playerItemPrefab;

    private UITeamData data;

    public UITeamData Data
    {
        get { return data; }
        set { data = value; }
    }

    void OnEnable()
    {
        UITeamPreview_GovLabel governor = GetComponentInChildren<UITeamPreview_GovLabel>();
        UITeamPreview_AltGovLabel altGovernor = GetComponentInChildren<UITeamPreview_AltGovLabel>();
        UITeamPreview_HeadCoachLabel headCoach = GetComponentInChildren<UITeamPreview_HeadCoachLabel>();
        UITeamPreview_AsstCoachLabel asstCoach = GetComponentInChildren<UITeamPreview_AsstCoachLabel>();
        UITeamPreview_ComAddressLabel comAddress = GetComponentInChildren<UITeamPreview_ComAddressLabel>();
        UITeamPreview_ContactNumLabel conNum = GetComponentInChildren<UITeamPreview_ContactNumLabel>();
        UITeamPreview_WebsiteLabel webSite = GetComponentInChildren<UITeamPreview_WebsiteLabel>();

        governor.SetText(data.governor.ToUpper());

        string altGovStr = string.Empty;
        foreach (string governorName in data.alt_governor)
        {
            // Each name ends with "\n\r", so two names give two lines plus a trailing break.
            altGovStr += governorName + "\n\r";
        }

        altGovernor.SetText(altGovStr.ToUpper());
        headCoach.SetText(data.head_coach.ToUpper());

        string asstCoachStr = string.Empty;
        foreach (string coachName in data.asst_coaches)
        {
            asstCoachStr += coachName + "\n\r";
        }

        asstCoach.SetText(asstCoachStr.ToUpper());
        comAddress.SetText(data.company_address.ToUpper());
        conNum.SetText(data.contact_number.ToUpper());
        webSite.SetText(data.website.ToUpper());

        // Loads the asset at TeamLogos/<image_number>, e.g. TeamLogos/7; the as cast yields null
        // if that asset is not a Texture2D.
        Texture2D image = Resources.Load("TeamLogos/" + data.image_number) as Texture2D;
        UITeamPreview_TeamLogo teamLogo = GetComponentInChildren<UITeamPreview_TeamLogo>();
        // Takes a fixed 262 by 262 pixel area from the bottom-left corner with a centred pivot at
        // 500 pixels per unit, so the texture must be at least that large.
        teamLogo.SetImage(Sprite.Create(image,new Rect (0f, 0f, 262f, 262f), new Vector2(.5f, .5f), 500f));

        // TeamPage must sit on the direct parent, not on a higher ancestor.
        TeamPage tPage = transform.parent.GetComponent<TeamPage>();
        var pList = tPage.MainScripReferece.Players.Where(o => o.team_image_number == data.image_number).ToList();

        // The player list is rebuilt only when a VerticalLayoutGroup exists below this object.
        if (GetComponentInChildren<VerticalLayoutGroup>())
        {
            foreach (Transform trans in GetComponentInChildren<VerticalLayoutGroup>().transform)
            {
                if (trans.GetComponent<UIPlayerItem>())
                {
                    Destroy(trans.gameObject);
                }
            }

            Resources.UnloadUnusedAssets();

            int index = 0;
            foreach (var player in pList)
            {
                UIPlayerItem playerItem = Instantiate(playerItemPrefab);
                playerItem.Data = player;

                playerItem.transform.SetParent(GetComponentInChildren<VerticalLayoutGroup>().transform);
                playerItem.gameObject.SetActive(true);

                // Even indices get the darker 0.07 grey and odd ones 0.125, striping the rows: 0
                // dark, 1 light, 2 dark.
                if (OperatorModule.ModulusOperator(index, 2) == 0)
                {
                    playerItem.GetComponent<Image>().color = new Color(.07f, .07f, .07f);
                }
                else
                {
                    playerItem.GetComponent<Image>().color = new Color(.125f, .125f, .125f);
                }

                index++;
            }
        }
    }
}
