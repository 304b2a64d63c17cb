/*
 * Adds nothing to UIPage; UIStatsListing finds it by type to read players.
 */
using UnityEngine;

public class StatsPage : UIPage
{
}
