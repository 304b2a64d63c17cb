/*
 * On enable, caps the Text's best-fit size at screen height divided by _value using integer
 * division, so 1000/40 gives 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFitter : MonoBehaviour {

	[SerializeField] private int _value = 40;
	
	private void OnEnable()
	{
		var text = GetComponent<Text> ();
		var size = Screen.height / _value;
		text.resizeTextMaxSize = size;
	}

}
