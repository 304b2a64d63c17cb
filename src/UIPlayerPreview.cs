/*
 * The detail panel for one player. Setting Data stores the record and walks the panel's
 * grandchildren, filling each marker component it finds. Photo, team logo, number, name and
 * position sit directly on grandchildren; points, rebounds, assists, height, weight, birth
 * details, school and the draft line sit one level deeper, inside rows. Setting PreviousSubPage
 * stores the page to return to and passes it to a UIBackButton among the grandchildren.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerPreview : MonoBehaviour
{
	private GameObject previousSubPage;
	private UIPlayerData data = new UIPlayerData();

	public UIPlayerData Data
	{
		get { return data; }
		set
		{
			this.data = value;
			this.ApplyData();
		}
	}

	public GameObject PreviousSubPage
	{
		get { return previousSubPage; }
		set { 
			previousSubPage = value;
			// The inner loop breaks after one pass, so only the first grandchild of each child is
			// checked for a back button.
			foreach (Transform child in transform)
			{				
				foreach (Transform theChild in child)
				{
					if(theChild.GetComponent<UIBackButton>())
					{
						theChild.GetComponent<UIBackButton>().PreviousSubPage = previousSubPage;
					}
					break;
				}
			}

		}
	}

	private void ApplyData()
	{
		foreach (Transform child in transform)
		{			
			foreach (Transform theChild in child)
			{
				if(theChild.GetComponent<UIPlayerItem_Image>())
				{
					// Uses the thumbnail named by image_number and falls back to "default" when
					// none exists; when the thumbnail exists, it is loaded twice.
					Texture2D tempTex = (Resources.Load("Players/Thumbnails/" + data.image_number) ? Resources.Load("Players/Thumbnails/" + data.image_number) :  Resources.Load("Players/Thumbnails/default")) as Texture2D;

					UIPlayerItem_Image image = theChild.GetComponent<UIPlayerItem_Image>();
					// Cuts a 144x144 region at 500 pixels per unit.
					image.SetImage(Sprite.Create(tempTex, new Rect(0, 0, 144, 144), new Vector2(0.5f, 0.5f), 500));
				}
				if(theChild.GetComponent<UIPlayerItem_TeamIcon>())
				{
					UIPlayerItem_TeamIcon teamIcon = theChild.GetComponent<UIPlayerItem_TeamIcon>();
					teamIcon.SetImage(Sprite.Create(Resources.Load("TeamLogos/Thumbnails/" + data.team_image_number) as Texture2D, new Rect(0, 0, 70, 40), new Vector2(0.5f, 0.5f), 500));
				}
				if(theChild.GetComponent<UIPlayerPreview_Number>())
				{
					UIPlayerPreview_Number number = theChild.GetComponent<UIPlayerPreview_Number>();
					number.SetText("#"+data.number.ToString());
				}
				if(theChild.GetComponent<UIPlayerPreview_Name>())
				{
					UIPlayerPreview_Name name = theChild.GetComponent<UIPlayerPreview_Name>();
					// Gives "LAST, FIRST" in upper case.
					name.SetText(data.lastname.ToUpper()+", "+data.firstname.ToUpper());
				}
				if(theChild.GetComponent<UIPlayerPreview_Position>())
				{
					UIPlayerPreview_Position position = theChild.GetComponent<UIPlayerPreview_Position>();
					position.SetText(data.position.ToUpper());
				}
				//CHILD OF ROW
				foreach (Transform childOfRow in theChild)
				{
					//SUB CHILD OF ROW
					if(childOfRow.GetComponent<UIPlayerPreview_Points>())
					{
						UIPlayerPreview_Points points = childOfRow.GetComponent<UIPlayerPreview_Points>();
						points.SetText(data.points.ToString());
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Rebounds>())
					{
						UIPlayerPreview_Rebounds rebounds = childOfRow.GetComponent<UIPlayerPreview_Rebounds>();
						rebounds.SetText(data.rebounds.ToString());
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Assists>())
					{
						UIPlayerPreview_Assists assists = childOfRow.GetComponent<UIPlayerPreview_Assists>();
						assists.SetText(data.assist.ToString());
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Height>())
					{
						UIPlayerPreview_Height height = childOfRow.GetComponent<UIPlayerPreview_Height>();
						// A null height, weight, birth date, birthplace or school shows as empty
						// text.
						height.SetText(data.height != null ? data.height.ToString().ToUpper() : string.Empty);
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Weight>())
					{
						UIPlayerPreview_Weight weight = childOfRow.GetComponent<UIPlayerPreview_Weight>();
						weight.SetText(data.weight != null ? data.weight.ToString().ToUpper() : string.Empty);
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Birthdate>())
					{
						UIPlayerPreview_Birthdate bdate = childOfRow.GetComponent<UIPlayerPreview_Birthdate>();
						// Birth date, birthplace, school and draft text all get a leading space.
						bdate.SetText(" "+(data.birthdate != null ? data.birthdate.ToString().ToUpper() : string.Empty));
					}
					if(childOfRow.GetComponent<UIPlayerPreview_Birthplace>())
					{
						UIPlayerPreview_Birthplace bplace = childOfRow.GetComponent<UIPlayerPreview_Birthplace>();
						bplace.SetText(" "+(data.birthplace != null ? data.birthplace.ToString().ToUpper() : string.Empty));
					}		
					if(childOfRow.GetComponent<UIPlayerPreview_School>())
					{
						UIPlayerPreview_School school = childOfRow.GetComponent<UIPlayerPreview_School>();
						school.SetText(" "+(data.school != null ? data.school.ToString().ToUpper() : string.Empty));
					}

					// The rank suffix appears only when overall_ranking is positive, and the draft
					// text only when draftyear is positive. Draftyear 12, ranking 3 and team T
					// give "12 (NO.3 OVERALL / T)"; a draftyear of 0 gives blank text whatever the
					// rank.
					string rank = data.overall_ranking > 0 ? " (NO."+data.overall_ranking+" OVERALL / "+data.overall_ranking_team+")":string.Empty;
					string dy = data.draftyear > 0 ? data.draftyear+rank : string.Empty;
					if(childOfRow.GetComponent<UIPlayerPreview_Draftyear>())
					{
						UIPlayerPreview_Draftyear draftyear = childOfRow.GetComponent<UIPlayerPreview_Draftyear>();
						draftyear.SetText(" " + dy);
					}
				}
			}
		}
	}
}
