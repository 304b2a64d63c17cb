/*
 * Image type UIStatItem finds to show the player thumbnail or the default.
 */
using UnityEngine;

public class UIStatItem_Image : UIImage 
{
}
