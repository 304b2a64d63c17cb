/*
 * Label UIScheduleDisplayItem fills with the first team's final score when finished.
 */
using UnityEngine;

public class UIScheduleDisplayItem_Team1Score : UILabel 
{
}
