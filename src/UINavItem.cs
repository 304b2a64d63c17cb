/*
 * On tap, toggles each UINavPanel and UINavBGImage among the direct children of its fourth
 * ancestor, so the item must sit exactly four levels below that container.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UINavItem : MonoBehaviour {

	public void Tap() {
		foreach (Transform T in transform.parent.parent.parent.parent) {
			if (T.GetComponent<UINavPanel>() != null) {
				GameObject O = T.GetComponent<UINavPanel>().gameObject;
				O.SetActive(!O.activeSelf);
			}
			if (T.GetComponent<UINavBGImage>() != null) {
				GameObject O = T.GetComponent<UINavBGImage>().gameObject;
				O.SetActive(!O.activeSelf);
			}

		}
	}
}
