/*
 * Label showing the game time, or the result in yellow once finished.
 */
using UnityEngine;

public class UIScheduleDisplayItem_TimeOrResult : UILabel 
{
}
