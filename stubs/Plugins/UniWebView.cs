// Stand-in for the UniWebView plug-in (a native web view): it remembers its URL, insets and
// whether it is shown, and prints the URL it loads, shows or hides. Nothing is drawn.
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public enum UniWebViewOrientation { Portrait, LandScape }

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override string ToString() { return "(" + top + ", " + left + ", " + bottom + ", " + right + ")"; }
}

public class UniWebView : MonoBehaviour
{
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool zoomEnable;
    public bool backButtonEnable = true;
    public string url;
    private bool _shown;

    /// <summary>The URL and whether the view is on screen, for the host's display.</summary>
    public bool IsShown { get { return _shown; } }

    /// <summary>
    /// Empty here; the plug-in uses this to show a spinner while a page loads.
    /// </summary>
    public void SetShowSpinnerWhenLoading(bool show) { }

    public void SetSpinnerLabelText(string text) { }

    public void Load(string aUrl)
    {
        url = aUrl;
        Console.WriteLine("[webview] load " + url);
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        if (InsetsForScreenOreitation != null)
        {
            var o = Screen.width > Screen.height ? UniWebViewOrientation.LandScape : UniWebViewOrientation.Portrait;
            insets = InsetsForScreenOreitation(this, o);
        }
        _shown = true;
        Console.WriteLine("[webview] show " + url + " insets " + insets);
        // Fade, direction and duration are ignored and finishAction runs before Show returns; the
        // plug-in animates the view with them.
        if (finishAction != null) finishAction();
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None, float duration = 0.4f, Action finishAction = null)
    {
        if (_shown) Console.WriteLine("[webview] hide " + url);
        _shown = false;
        if (finishAction != null) finishAction();
    }

    private void OnDestroy() { Hide(); }
}
