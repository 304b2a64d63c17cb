using UnityEngine;

/// <summary>
/// Hub that forwards to the separate Facebook ad components.
/// </summary>
public class FacebookAds : MonoBehaviour 
{
	/// <summary>
	/// The facebook interstitial.
	/// </summary>
	[SerializeField]
	private FacebookInterstitial _facebookInterstitial = null;

	/// <summary>
	/// The facebook banner.
	/// </summary>
	[SerializeField]
	private FacebookBanner _facebookBanner = null;

	/// <summary>
	/// The facebook native ad.
	/// </summary>
	[SerializeField]
	private FacebookNative _facebookNativeAd = null;

	/// <summary>
	/// Determines whether this <see cref="FacebookAds"/> display banner.
	/// </summary>
	[SerializeField]
	private bool _displayBanner = true;

	/// <summary>
	/// Determines whether this <see cref="FacebookAds"/> display interstitial.
	/// </summary>
	[SerializeField]
	private bool _displayInterstitial = true;

	/// <summary>
	/// Determines whether this <see cref="FacebookAds"/> display native ad.
	/// </summary>
	[SerializeField]
	private bool _displayNativeAd = true;

	private void Start()
	{
		// Only the banner loads on start; interstitial and native load only when their public
		// methods are called and their display flag is set.
		if (_displayBanner)
		{
			LoadBannerAd ();
		}
	}

	/// <summary>
	/// Loads the interstitial ad.
	/// </summary>
	public void LoadInterstitialAd()
	{
		if (_displayInterstitial)
		{
			_facebookInterstitial.LoadInterstitialAd ();
		}
	}

	/// <summary>
	/// Load the banner ad.
	/// </summary>
	private void LoadBannerAd()
	{
		_facebookBanner.LoadBannerAds ();
	}

	/// <summary>
	/// Load the facebook's native ad.
	/// </summary>
	public void LoadFacebookNativeAd()
	{
		if (_displayNativeAd)
		{
			_facebookNativeAd.LoadNativeAd ();
		}
	}
}
