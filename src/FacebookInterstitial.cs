using AudienceNetwork;
using UnityEngine;

/// <summary>
/// Loads a Facebook interstitial and shows it as soon as it loads.
/// </summary>
public class FacebookInterstitial : MonoBehaviour
{
	private InterstitialAd _interstitialAd;

	private bool _isLoaded;

	public void LoadInterstitialAd()
	{
		// Each call creates a new ad and replaces the previous one, which is disposed first.
		if (_interstitialAd)
			_interstitialAd.Dispose();
		_interstitialAd = new InterstitialAd("YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID");
		_interstitialAd.Register(gameObject);
		
		// Set delegates to get notified on changes or when the user interacts with the ad.
		_interstitialAd.InterstitialAdDidLoad = delegate() {
			Debug.Log("Interstitial ad loaded.");
			_isLoaded = true;
			
			// Showing right after load makes LoadInterstitialAd a load-and-show call.
			ShowInterstitialAd();
		};
		_interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
			Debug.Log("Interstitial ad failed to load with error: " + error);
		};
		_interstitialAd.InterstitialAdWillLogImpression = delegate() {
			Debug.Log("Interstitial ad logged impression.");
		};
		_interstitialAd.InterstitialAdDidClick = delegate() {
			Debug.Log("Interstitial ad clicked.");
		};
		
		_interstitialAd.LoadAd();
	}

	public void ShowInterstitialAd()
	{
		if (_isLoaded)
		{
			_interstitialAd.Show();
			// Cleared so the same loaded ad is shown at most once.
			_isLoaded = false;
		}
	}
}
