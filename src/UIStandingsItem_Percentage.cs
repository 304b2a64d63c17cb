/*
 * Label type UIStandingsItem finds to write the team's win percentage.
 */
using UnityEngine;

public class UIStandingsItem_Percentage : UILabel 
{
}
