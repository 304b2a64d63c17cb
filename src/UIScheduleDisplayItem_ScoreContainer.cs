using UnityEngine;

/// <summary>
/// Marker component for the container that holds the two final scores.
/// </summary>
public class UIScheduleDisplayItem_ScoreContainer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
