/*
 * Shows one social network page in the child UniWebView and switches between Facebook, Twitter and
 * Instagram. Each switch reuses the same web view, and `Main.CurrentWebView` tracks it until the
 * panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISocialPanel : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private string[] networkURLs;
    private int urlIndex = 0;

    [SerializeField]
    private string _facebookURL;

    [SerializeField]
    private string _instagramURL;

    [SerializeField]
    private string _twitterURL;
    #endregion

    #region Methods
    void OnEnable()
    {
        // Facebook is always the page shown when the panel opens.
        LoadNetworkURL(_facebookURL);
    }

    void OnDisable()
    {
        // Clears the shared reference so nothing else keeps using this panel's web view.
        Main.CurrentWebView = null;
    }

    public void LoadFacebook()
    {
        LoadNetworkURL(_facebookURL);
    }

    public void LoadTwitter()
    {
        LoadNetworkURL(_twitterURL);
    }

    public void LoadInstagram()
    {
        LoadNetworkURL(_instagramURL);
    }

    /// <summary>
    /// Assumes the panel has a UniWebView child. The top inset is a fifth of screen height (384 px
    /// at 1920), and the other sides are 0.
    /// </summary>
    private void LoadNetworkURL(string url)
    {
        UniWebView webView = GetComponentInChildren<UniWebView>();
        // The web view's own back button is turned off.
        webView.backButtonEnable = false;
        webView.SetSpinnerLabelText("Please wait...");
        int insetSize = Screen.height / 5;
        webView.insets = new UniWebViewEdgeInsets(insetSize, 0, 0, 0);
        webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);

        webView.Load(url);
        // Registered after loading so other code can reach the active web view.
        Main.CurrentWebView = webView;
    }
    #endregion
}
