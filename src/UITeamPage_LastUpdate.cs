/*
 * UILabel subclass with no added behaviour; its type alone distinguishes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITeamPage_LastUpdate : UILabel
{
}
