using System.Collections;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Facebook native ad whose icon fills _image; clicks register on the call-to-action button.
/// </summary>
public class FacebookNative : MonoBehaviour
{
	/// <summary>
	/// The image.
	/// </summary>
	[SerializeField]
	private Image _image = null;

	/// <summary>
	/// The call to action button.
	/// </summary>
	[SerializeField]
	private Button _callToActionButton = null;

	private NativeAd _nativeAd;

	public void LoadNativeAd()
	{
		// An earlier ad is disposed before it is replaced.
		if (_nativeAd)
			_nativeAd.Dispose();
		var nativeAd = new NativeAd("YOUR_FACEBOOK_NATIVE_PLACEMENT_ID");
		_nativeAd = nativeAd;
		// Only _callToActionButton is registered as clickable.
		nativeAd.RegisterGameObjectForImpression(gameObject, new Button[] { _callToActionButton });
		
		// Set delegates to get notified on changes or when the user interacts with the ad.
		nativeAd.NativeAdDidLoad = delegate() {
			// IconImage is read once LoadIconImage has finished.
			StartCoroutine(LoadIconImage(nativeAd));
		};
		nativeAd.NativeAdDidFailWithError = delegate(string error) {
			Debug.Log("Native ad failed to load with error: " + error);
		};
		nativeAd.NativeAdWillLogImpression = delegate() {
			Debug.Log("Native ad logged impression.");
		};
		nativeAd.NativeAdDidClick = delegate() {
			Debug.Log("Native ad clicked.");
		};

		nativeAd.LoadAd();
	}

	private IEnumerator LoadIconImage(NativeAd nativeAd)
	{
		yield return nativeAd.LoadIconImage(nativeAd.IconImageURL);
		_image.sprite = nativeAd.IconImage;
	}

	private void OnDestroy()
	{
		// Uses the implicit bool check that the Audience Network objects support.
		if (_nativeAd)
			_nativeAd.Dispose();
	}
}
