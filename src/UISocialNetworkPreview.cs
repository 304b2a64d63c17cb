/*
 * Hides the UniWebView on this object when it is disabled, because turning off the GameObject
 * alone does not close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISocialNetworkPreview : MonoBehaviour
{
    #region Methods
    void OnDisable()
    {
        this.GetComponent<UniWebView>().Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }
    #endregion
}
