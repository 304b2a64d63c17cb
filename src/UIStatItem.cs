/*
 * Fills one stats row when Data is assigned. It shows the team thumbnail, the player thumbnail,
 * the upper-cased full name and one stat chosen by DisplayIndex. Setting DisplayIndex alone
 * redraws nothing, so it must be set before Data.
 */
using UnityEngine;
using System;

public class UIStatItem : MonoBehaviour
{
	private UIPlayerData data;
    private int displayIndex;

	public UIPlayerData Data
	{
		get{ return data; }
		set
		{
			data = value;
			ApplyData();
		}
	}

    public int DisplayIndex
    {
        get
        {
            return displayIndex;
        }
        set
        {
            displayIndex = value;
        }
    }

	private void ApplyData()
	{
		//Set team icon
		Texture2D t1 = Resources.Load ("TeamLogos/Thumbnails/" + data.team_image_number) as Texture2D ;
		GetComponentInChildren<UIStatItem_TeamIcon> ().SetImage (Sprite.Create (t1, new Rect (0, 0, 70, 40), new Vector2 (0.5f, 0.5f), 500));
		
		//Set player image
		Texture2D texture = (Resources.Load("Players/Thumbnails/"+data.image_number) ? Resources.Load("Players/Thumbnails/"+data.image_number) : Resources.Load ("Players/Thumbnails/default")) as Texture2D;
		// The texture is the player's numbered thumbnail, or the default thumbnail when that does
		// not load, cut at 144 by 144.
		GetComponentInChildren<UIStatItem_Image> ().SetImage (Sprite.Create (texture, new Rect(0,0,144,144), new Vector2(0.5f, 0.5f), 500));

		//Set player name
		GetComponentInChildren<UIStatItem_Name> ().SetText (data.firstname.ToUpper() + " " + data.lastname.ToUpper());

		//Set data digits
		string displayData = string.Empty;
        // 0 shows points, 1 rebounds and 2 assists; any other value shows points.
        switch (displayIndex)
        {
            case 0:
                displayData = data.points.ToString();
                break;
            case 1:
                displayData = data.rebounds.ToString();
                break;
            case 2:
                displayData = data.assist.ToString();
                break;
            default:
                displayData = data.points.ToString();
                break;
        }
		GetComponentInChildren<UIStatItem_Digit> ().SetText (displayData);
	}

	public void Tap()
	{

	}
}
