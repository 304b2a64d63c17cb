/*
 * Label type UIScheduleListing finds in a day row to show its place.
 */
using UnityEngine;

public class UIScheduleDisplay_PlaceLabel : UILabel 
{
}
