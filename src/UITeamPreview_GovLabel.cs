/*
 * Adds no members to UILabel; its own type lets a lookup find this label.
 */
using UnityEngine;

public class UITeamPreview_GovLabel : UILabel 
{
}
