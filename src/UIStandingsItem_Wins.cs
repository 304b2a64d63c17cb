/*
 * Label type UIStandingsItem finds to write the team's win count.
 */
using UnityEngine;

public class UIStandingsItem_Wins : UILabel 
{
}
