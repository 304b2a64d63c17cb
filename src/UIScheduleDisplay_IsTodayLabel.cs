/*
 * Label UIScheduleListing sets to TODAY, or leaves empty, for each day.
 */
using UnityEngine;

public class UIScheduleDisplay_IsTodayLabel : UILabel 
{
}
