using UnityEngine;

/// <summary>
/// Scroll view holding the schedule rows.
/// </summary>
public class UIScheduleListing : UIScrollView 
{
}
