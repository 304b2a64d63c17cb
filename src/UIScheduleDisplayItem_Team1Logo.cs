/*
 * Image type UIScheduleDisplayItem finds to show the first team's logo.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team1Logo : UIImage 
{
}
