/*
 * Label type UIStandingsItem finds to write the team's loss count.
 */
using UnityEngine;

public class UIStandingsItem_Lose : UILabel 
{
}
