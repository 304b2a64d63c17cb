/*
 * Label UIScheduleDisplayItem fills with the second team's final score when finished.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team2Score : UILabel 
{
}
