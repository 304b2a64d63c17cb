/*
 * A component with an empty OnEnable, so it has no behaviour.
 */
using UnityEngine;

public class ResetScrollRect : MonoBehaviour
{

	void OnEnable ()
	{
	}
}
