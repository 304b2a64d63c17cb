/*
 * UIImage subclass that UITeamPreview looks up by type to place the team logo.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITeamPreview_TeamLogo : UIImage
{
}
