/*
 * Adds nothing to UIPage; the tapped team images find it by type.
 */
using UnityEngine;

public class TeamPage : UIPage 
{
}
