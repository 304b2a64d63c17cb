using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Navigation panel that hides any open web view while it is shown and can hide itself after four
/// seconds.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class UINavPanel : MonoBehaviour {

    [SerializeField] private UINavItem pageButtonPrefab;

    bool didSomethingOnAWebView;

    [SerializeField] private bool autoHide = false;

    private void OnEnable() {
        if (autoHide) {
            // Auto-hide runs four seconds after each enable; OnDisable cancels it if the panel
            // closes earlier.
            Invoke("HideNavPanel", 4f);
        }

        CheckForNativeWebViews();
    }

    /// <summary>
    /// Shows the web view again if the panel hid it on enable, however the panel closed.
    /// </summary>
    private void OnDisable() {
        CancelInvoke("HideNavPanel");
        if (didSomethingOnAWebView) {
            if (Main.CurrentWebView) {
                Main.CurrentWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
            }
            didSomethingOnAWebView = false;
        }
    }

    /// <summary>
    /// Hides the background image and this panel.
    /// </summary>
    private void HideNavPanel() {
        transform.parent.GetComponentInChildren<UINavBGImage>().gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    private void CheckForNativeWebViews() {
        if (Main.CurrentWebView) {
            Main.CurrentWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }

        // Set even when no web view exists, so OnDisable shows whichever web view is open when
        // it runs.
        didSomethingOnAWebView = true;
    }
}
