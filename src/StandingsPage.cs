/*
 * Adds nothing to UIFantasyPage; UIStandingsListing finds it by type to read teams.
 */
using UnityEngine;

public class StandingsPage : UIFantasyPage
{
	
}
