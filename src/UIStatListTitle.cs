/*
 * Label UIStatsListing finds under the page to write POINTS, REBOUNDS or ASSISTS.
 */
using UnityEngine;

public class UIStatListTitle : UILabel 
{
}
