// Stand-in for Facebook's Audience Network ads (an ad service): banner, interstitial and native
// ads report loaded on the next frame, Show prints what would be shown, and an ad counts as true
// until it is disposed.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    public enum AdSize { BANNER_HEIGHT_50 }

    public abstract class Ad
    {
        protected readonly string placementId;
        private bool _disposed;

        protected Ad(string placementId) { this.placementId = placementId; }

        public void Dispose() { _disposed = true; }

        public static implicit operator bool(Ad ad) { return ad != null && !ad._disposed; }

        protected void LoadNextFrame(System.Action onLoaded)
        {
            StandInRunner.Run(StandInRunner.NextFrame(() => { if (this && onLoaded != null) onLoaded(); }));
        }
    }

    public class AdView : Ad
    {
        private readonly AdSize _size;
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public FBAdViewBridgeCallback AdViewWillLogImpression;
        public FBAdViewBridgeCallback AdViewDidClick;

        public AdView(string placementId, AdSize size) : base(placementId) { _size = size; }

        public void Register(GameObject gameObject) { }

        /// <summary>
        /// Never requests an ad and never fails: AdViewDidLoad is called on the next frame unless
        /// the view was disposed first. The SDK instead loads from the network and may call
        /// AdViewDidFailWithError.
        /// </summary>
        public void LoadAd() { LoadNextFrame(() => AdViewDidLoad()); }

        public bool Show(double y) { return Show(0, y); }

        public bool Show(double x, double y)
        {
            System.Console.WriteLine("[ad] banner " + placementId + " " + _size + " shown at (" + x + ", " + y + ")");
            return true;
        }
    }

    public class InterstitialAd : Ad
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;

        public InterstitialAd(string placementId) : base(placementId) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd() { LoadNextFrame(() => InterstitialAdDidLoad()); }

        public bool Show()
        {
            System.Console.WriteLine("[ad] interstitial " + placementId + " shown");
            return true;
        }
    }

    public class NativeAd : Ad
    {
        public FBNativeAdBridgeCallback NativeAdDidLoad;
        public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError;
        public FBNativeAdBridgeCallback NativeAdWillLogImpression;
        public FBNativeAdBridgeCallback NativeAdDidClick;

        public NativeAd(string placementId) : base(placementId) { }

        public string IconImageURL { get; private set; }
        public Sprite IconImage { get; private set; }

        /// <summary>
        /// Empty here, so no impression or click is tracked for the object or buttons, as the SDK
        /// would track them.
        /// </summary>
        public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons) { }

        /// <summary>The stand-in's ad carries a blank icon, downloaded by LoadIconImage.</summary>
        public void LoadAd()
        {
            LoadNextFrame(() =>
            {
                IconImageURL = "blank:icon";
                System.Console.WriteLine("[ad] native " + placementId + " loaded");
                NativeAdDidLoad();
            });
        }

        public IEnumerator LoadIconImage(string url)
        {
            yield return null;
            // The url is ignored. After one frame the icon is a blank 128-pixel texture, where the
            // SDK downloads the image at that url.
            IconImage = Sprite.Create(new Texture2D(128, 128), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f), 100);
            IconImage.name = "native ad icon " + placementId;
        }
    }
}
