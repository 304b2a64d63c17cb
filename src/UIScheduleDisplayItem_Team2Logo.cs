/*
 * Image type UIScheduleDisplayItem finds to show the second team's logo.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team2Logo : UIImage 
{
}
