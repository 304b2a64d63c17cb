/*
 * Label type UIScheduleListing finds in a day row to show its date.
 */
using UnityEngine;

public class UIScheduleDisplay_DateLabel : UILabel 
{
}
