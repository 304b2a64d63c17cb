/*
 * Shows a UniWebView page for as long as this object is enabled. Each enable instantiates the web
 * view prefab under this object, turns on the loading spinner and zoom, registers insets handlers,
 * loads _url and slides the view in from the right over 0.4 seconds. Each disable destroys that
 * instance, so every enable starts with a fresh page.
 */
using UnityEngine;

public class WebviewLoader : MonoBehaviour
{
    [SerializeField]
    private GameObject _uniWebViewPrefab;

    private GameObject _uniWebViewGameObject;

    [SerializeField]
    private string _url;
    private bool _initialized;

    private void InstantiateWebview()
    {
        _uniWebViewGameObject = Instantiate(_uniWebViewPrefab);
        _uniWebViewGameObject.transform.parent = transform;

        var uniWebView = _uniWebViewGameObject.GetComponent<UniWebView>();
        uniWebView.SetShowSpinnerWhenLoading(true);
        uniWebView.SetSpinnerLabelText("Loading...");
        uniWebView.zoomEnable = true;

        uniWebView.InsetsForScreenOreitation += PortraitInsets;
        uniWebView.InsetsForScreenOreitation += LandscapeInsets;

        uniWebView.Load(_url);
        uniWebView.Show(true, UniWebViewTransitionEdge.Right, .4f, null);
    }

    private UniWebViewEdgeInsets PortraitInsets(UniWebView uniwebView, UniWebViewOrientation orientation)
    {
        // Integer division: a 1920-pixel-tall screen gives 192-pixel top and bottom insets, with 2
        // pixels left and right.
        var statusBarHeight = Screen.height / 10;
        var insets = new UniWebViewEdgeInsets(statusBarHeight, 2, statusBarHeight, 2);

        return insets;
    }

    private UniWebViewEdgeInsets LandscapeInsets(UniWebView uniwebView, UniWebViewOrientation orientation)
    {
        var statusBarHeight = Screen.height / 10;
        var insets = new UniWebViewEdgeInsets(statusBarHeight, 2, statusBarHeight, 2);

        return insets;
    }

    void OnEnable()
    {
        InstantiateWebview();
    }

    void OnDisable()
    {
        Destroy(_uniWebViewGameObject);
    }

}
