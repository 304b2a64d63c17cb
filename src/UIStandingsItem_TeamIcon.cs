/*
 * Image type UIStandingsItem finds to show the team thumbnail.
 */
using UnityEngine;

public class UIStandingsItem_TeamIcon : UIImage 
{
}
