/*
 * Label type UIScheduleDisplayItem finds to write the upper-cased first team name.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team1Name : UILabel 
{
}
