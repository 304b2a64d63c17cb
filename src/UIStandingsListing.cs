using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scroll container for the standings rows.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UIStandingsListing : MonoBehaviour 
{
}
