/*
 * Image type UIStatItem finds to show the player's team thumbnail.
 */
using UnityEngine;

public class UIStatItem_TeamIcon : UIImage 
{
}
