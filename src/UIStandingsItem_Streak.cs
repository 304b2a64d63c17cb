/*
 * Label UIStandingsItem fills with the streak, signed when positive.
 */
using UnityEngine;

public class UIStandingsItem_Streak : UILabel 
{
}
