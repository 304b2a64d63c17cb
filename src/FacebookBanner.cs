/*
 * Shows one Audience Network banner that matches the screen orientation, loading a portrait or
 * landscape AdView when needed and disposing the other one. LoadBannerAds and the
 * orientation-change handler both go through UpdateBannerPosition, which reads _currentOrientation
 * and the two loaded flags. Start records the orientation, sizes _width and _height, and
 * subscribes to orientation events, so the banner is meant to be loaded after Start has run.
 * OnDestroy unsubscribes and disposes both views.
 */
using AudienceNetwork;
using UnityEngine;

public class FacebookBanner : MonoBehaviour
{
	private AdView _banneradPortraitView;
	private AdView _banneradLandscapeView;

	/// <summary>
	/// These flags become true only when a load callback fires, and they stop UpdateBannerPosition
	/// from reloading a banner that is already shown.
	/// </summary>
	private bool _isPortraitLoaded;
	private bool _isLandscapeLoaded;
	private ScreenOrientation _currentOrientation;

	/// <summary>
	/// These stay 0 on platforms other than Android and iOS, because Start sets them only there.
	/// </summary>
	private int _width;
	private int _height;

	/// <summary>
	/// Store the current screen's width and height.
	/// </summary>
	private void Start()
	{
		//SmartPhone Aspect Ratio
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//Because the tablets have smaller banner ads, and the phones, ironicly, have a larger banner, check the diagonal pixel count.
			if (DeviceDiagonalSizeInInches () > 6.5f)
			{
				//TABLET
				_width = Screen.width - 50;
				_height = Screen.height - 50;
			}
			else
			{
				// Phone branch: half the screen minus 50, so a 1080x1920 screen gives a width of
				// 490 and a height of 910.
				_width = Screen.width / 2 - 50;
				_height = Screen.height / 2 - 50;
			}
		}

		_currentOrientation = Screen.orientation; 
		// Unsubscribed in OnDestroy.
		DeviceChange.OnOrientationChange += OnOrientationChanged;
	}

	public void LoadBannerAds()
	{
		UpdateBannerPosition();
	}

	private void LoadPortraitBannerAd()
	{
		_banneradPortraitView = new AdView("YOUR_FACEBOOK_BANNER_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);
		_banneradPortraitView.Register(gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		_banneradPortraitView.AdViewDidLoad = (delegate()
			{
				// The portrait banner passes _height as its only position argument, while the
				// landscape one passes 0 and _width.
				_banneradPortraitView.Show(_height);
				_isPortraitLoaded = true;
			});
		_banneradPortraitView.AdViewDidFailWithError = (delegate(string error)
			{
				Debug.Log("Ad view failed to load with error: " + error);
			});
		_banneradPortraitView.AdViewWillLogImpression = (delegate()
			{
				Debug.Log("Ad view logged impression.");
			});
		_banneradPortraitView.AdViewDidClick = (delegate()
			{
				Debug.Log("Ad view clicked.");
			});
		
		_banneradPortraitView.LoadAd();
	}

	private void LoadLanscapeBannerAd()
	{
		_banneradLandscapeView = new AdView("YOUR_FACEBOOK_BANNER_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);
		_banneradLandscapeView.Register(gameObject);
		
		// Set delegates to get notified on changes or when the user interacts with the ad.
		_banneradLandscapeView.AdViewDidLoad = (delegate()
			{
				_banneradLandscapeView.Show(0, _width);
				_isLandscapeLoaded = true;
			});
		_banneradLandscapeView.AdViewDidFailWithError = (delegate(string error)
			{
				Debug.Log("Ad view failed to load with error: " + error);
			});
		_banneradLandscapeView.AdViewWillLogImpression = (delegate()
			{
				Debug.Log("Ad view logged impression.");
			});
		_banneradLandscapeView.AdViewDidClick = (delegate()
			{
				Debug.Log("Ad view clicked.");
			});
		
		_banneradLandscapeView.LoadAd();
	}

	private void UpdateBannerPosition()
	{
		if (_currentOrientation == ScreenOrientation.Portrait
			|| _currentOrientation == ScreenOrientation.PortraitUpsideDown)
		{
			if (!_isPortraitLoaded)
			{
				LoadPortraitBannerAd();

				// The other orientation's view is disposed and its flag cleared, so turning back
				// to that orientation loads a fresh banner.
				if (_banneradLandscapeView)
				{
					_banneradLandscapeView.Dispose();
				}

				_isLandscapeLoaded = false;
			}
		}
		else if (_currentOrientation == ScreenOrientation.Landscape
			|| _currentOrientation == ScreenOrientation.LandscapeLeft
			|| _currentOrientation == ScreenOrientation.LandscapeRight)
		{
			if (!_isLandscapeLoaded)
			{
				LoadLanscapeBannerAd();

				if (_banneradPortraitView)
				{
					_banneradPortraitView.Dispose();
				}

				_isPortraitLoaded = false;
			}
		}
	}

	private void OnDestroy()
	{
		DeviceChange.OnOrientationChange -= OnOrientationChanged;

		if (_banneradPortraitView)
		{
			_banneradPortraitView.Dispose();
		}

		if (_banneradLandscapeView)
		{
			_banneradLandscapeView.Dispose();
		}

		Debug.Log("AdViewTest was destroyed!");
	}

	/// <summary>
	/// Handles the DeviceChange event subscribed in Start.
	/// </summary>
	private void OnOrientationChanged(ScreenOrientation orientation)
	{
		_currentOrientation = orientation;
		UpdateBannerPosition();
	}

	/// <summary>
	/// Gets the device's inches size.
	/// </summary>
	/// <returns>The diagonal size in inches.</returns>
	private float DeviceDiagonalSizeInInches()
	{
		// For a 1080x1920 screen at 440 dpi, the sides are about 2.45 and 4.36 inches and the
		// diagonal about 5.0. That is under 6.5, so Start takes the phone branch.
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

		Debug.Log("Getting device inches: " + diagonalInches);

		return diagonalInches;
	}
}
