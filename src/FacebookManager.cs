/*
 * Handles Facebook sign-in and link sharing for the app. Awake initialises the SDK if needed, then
 * activates the app and asks for deferred app-link data, and resuming from pause activates it
 * again. FBlogin starts a read-permission login, AuthCallBack hands a successful result to
 * DealWithFBMenus, which requests the profile, and GetUserProfileCallback turns that profile into
 * a LoginData for APIManager. The `_loading` object is shown when login starts and hidden on each
 * failure path here, or by OnFBLogIn.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook manager.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    private string _fbUsername;
    private string _fbEmailAddress;
    private string _fbUserId;

    [SerializeField]
	private string _shareContentUrl = "https://www.leagueapp.example/leaderboard";
	[SerializeField]
	private string _shareContentPhoto = "https://www.leagueapp.example/images/leaderboard-header.png";
    [SerializeField]
    private GameObject _loading;


	private void Awake()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp ();
			FB.Mobile.FetchDeferredAppLinkData (DeepLinkCallback);
		}
		else
		{
			// OnHideUnity is passed as the SDK's hide-Unity callback, so game time pauses while
			// Facebook UI covers the game.
			FB.Init (() =>
			{
				FB.ActivateApp ();
				FB.Mobile.FetchDeferredAppLinkData (DeepLinkCallback);
			}, 
			OnHideUnity);
		}
	}

    void OnApplicationPause(bool pauseStatus)
    {

		// Only a resume (pauseStatus false) reports activation; going into pause does nothing.
		if (!pauseStatus)
        {
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
			else
			{
				FB.Init(() =>
					{
						FB.ActivateApp();
					});
			}
        }
    } 

    private void Initialize()
    {
	}

	private void DeepLinkCallback(IAppLinkResult result) 
	{
		if (!string.IsNullOrEmpty(result.Url))
		{
		}
  	}

	/// <summary>
	/// Stops game time while the game is hidden and sets the scale back to 1 when it is shown, so
	/// any other time scale is not kept.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}

	public void FBlogin()
	{
        // Any existing session is logged out first, so each login asks for the permissions again.
        FB.LogOut();
        _loading.SetActive(true);
		List<string> perms = new List<string>();
		perms.Add("public_profile");
        perms.Add("email");

		FB.LogInWithReadPermissions(perms, AuthCallBack);
    }

    public void OnFBLogIn()
    {
        _loading.SetActive(false);
    }

    public void OnFBLogOut()
    {
        // check if player is logged in
        if(FB.IsLoggedIn)
        {
            FB.LogOut();
        }
    }

	private void AuthCallBack(IResult result)
	{
		// An error or a cancel only hides the loading indicator, and no profile request is made.
		if(result.Error != null || result.Cancelled)
		{
            _loading.SetActive(false);
		}
		else
		{
			DealWithFBMenus (FB.IsLoggedIn);
		}
	}

    private void DealWithFBMenus(bool isLoggedIn)
	{
		if(isLoggedIn)
		{
			FB.API ("/me?fields=name,id,email", HttpMethod.GET, GetUserProfileCallback);
        }
	}

    void GetUserProfileCallback(IResult result)
	{
		// A failed profile request goes to the else branch, which only hides the loading
		// indicator.
		if (result.Error == null)
		{
			_fbUserId = result.ResultDictionary["id"].ToString();
            _fbUsername = result.ResultDictionary["name"].ToString();
            _fbEmailAddress = string.Empty;

            // Email is optional because the user may withhold that permission.
            if (result.ResultDictionary.ContainsKey("email") == true)
            {
                _fbEmailAddress = result.ResultDictionary["email"].ToString();
            }

            LoginData loginData = new LoginData();

            if (string.IsNullOrEmpty(_fbEmailAddress) == false)
            {
                loginData._username = _fbEmailAddress;
            }
            else
            {
                loginData._username = _fbUserId;
                _fbEmailAddress = _fbUserId + "@fb.com";
            }

            // The password depends only on the user id, so the same account gives the same
            // credentials at each login.
            loginData._password = "PBAFB-" + _fbUserId;

            // OnFBLogOut and OnFBLogIn are handed over as APIManager's callbacks, together with
            // the profile name, email and id.
            APIManager.Singleton.LoginAccount(loginData, OnFBLogOut, OnFBLogIn, true, _fbUsername, _fbEmailAddress, _fbUserId);
		}
		else
		{
            _loading.SetActive(false);
		}
	}

	#region Share
	/// <summary>
	/// Shares the configured leaderboard URL and image with the caller's title and description, and
	/// asks for no result callback.
	/// </summary>
	public void FBShare(string contentTitle, string contentDescription)
	{
        FB.ShareLink(
            new System.Uri(_shareContentUrl),
            contentTitle,
            contentDescription,
            new System.Uri(_shareContentPhoto),
            callback: null);
	}
	#endregion
}
