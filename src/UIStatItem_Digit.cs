/*
 * Label type UIStatItem finds to write the chosen stat value.
 */
using UnityEngine;

public class UIStatItem_Digit : UILabel 
{
}
