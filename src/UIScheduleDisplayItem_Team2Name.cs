/*
 * Label type UIScheduleDisplayItem finds to write the upper-cased second team name.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team2Name : UILabel 
{
}
