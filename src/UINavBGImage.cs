/*
 * Empty marker component; UINavItem and UINavPanel find the navigation background by its type.
 */
using UnityEngine;

public class UINavBGImage : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
