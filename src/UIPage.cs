/*
 * Base for navigable pages. MainScripReferece searches for Main upward from the grandparent on
 * every read, replacing any value set through the setter, and ResetScrollClips sets Scrollbars on
 * children and grandchildren to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPage : MonoBehaviour {

	protected Main mainScripReferece;

	public Main MainScripReferece {
		get {
            mainScripReferece = transform.parent.parent.GetComponentInParent<Main>();
            return mainScripReferece;
        }
		set {
			mainScripReferece = value;
		}
	}

    protected void ResetScrollClips() {
        foreach (Transform ch in this.transform) {
            if (ch.GetComponent<Scrollbar>() != null) {
                ch.GetComponent<Scrollbar>().value = 1;
            }
            foreach (Transform gch in ch.transform) {
                if (gch.GetComponent<Scrollbar>() != null) {
                    gch.GetComponent<Scrollbar>().value = 1;
                }
            }
        }
    }

}
