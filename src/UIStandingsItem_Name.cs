/*
 * Label type UIStandingsItem finds to write the upper-cased team name.
 */
using UnityEngine;

public class UIStandingsItem_Name : UILabel 
{
}
