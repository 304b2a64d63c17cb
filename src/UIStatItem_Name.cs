/*
 * Label type UIStatItem finds to write the player's upper-cased full name.
 */
using UnityEngine;

public class UIStatItem_Name : UILabel 
{
}
