/*
 * Each Tap flips all targets on or off together; SetActive(state) inverts the flag first, so the
 * Tap that follows leaves the targets at state.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UINavButton : MonoBehaviour {

	[SerializeField] private GameObject[] _targets;
	private bool isActive = false;

	public void Tap() {
		
		if(isActive == false) {
			foreach (var item in _targets) {
				item.SetActive(true);
			}
			isActive = true;
		} else if (isActive == true) {
			foreach (var item in _targets) {
				item.SetActive(false);
			}
			isActive = false;
		}
	}
	public void SetActive(bool state) {
		isActive = !state;
		Tap();
	}


}
