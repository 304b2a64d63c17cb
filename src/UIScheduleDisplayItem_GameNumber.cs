/*
 * Label type UIScheduleDisplayItem finds to write the one-based game number.
 */
using UnityEngine;

public class UIScheduleDisplayItem_GameNumber : UILabel 
{
}
