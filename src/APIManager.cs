/*
 * Acts as the app's single REST client and session holder. Public methods build a URL path or a
 * WWWForm, usually from the logged-in username and token, and start a coroutine that waits on a
 * WWW request. Each coroutine hands the response text to a Parse method, which reads it with
 * SimpleJSON and pushes the resulting data objects to the Inspector-assigned UI managers. Start
 * chooses the base URL from _apiToUse, and every request prefixes that base, so requests should
 * only begin after Start has run. Session state lives in _isAlreadyLoggedIn, _loggedInAccountData
 * and _successfullyLoggedInAccount: ParseLogin fills it and GoToMainLobby(true) empties it.
 * Callbacks passed in by callers are kept in fields until the matching request finishes, so a
 * second call made before the first finishes replaces the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class APIManager : MonoBehaviour
{

	#region API URL STATICS

	/// <summary>
	/// Base addresses; Start copies one of them into QUAVITIA_FANTASY_API_MAIN_URL. Each ends with
	/// a slash because every endpoint constant below is appended straight onto it with no
	/// separator.
	/// </summary>
	private const string QUAVITIA_FANTASY_TEST_API_MAIN_URL = "http://test.leaguegame.example/RESTservice/";
	private const string QUAVITIA_FANTASY_AWS_API_MAIN_URL = "https://aws.leaguegame.example/RESTservice/";
	private const string QUAVITIA_FANTASY_LIVE_API_MAIN_URL = "https://www.leaguegame.example/RESTservice/";

	/// <summary>
	/// Endpoints used with a POST form body. They are appended to the base as they stand, and every
	/// field, token included, travels in the form rather than the path.
	/// </summary>
	private const string QUAVITIA_FANTASY_API_SIGNUP_URL = "signup";
	private const string QUAVITIA_FANTASY_API_CONTACTUS_URL = "contactus";
	private const string QUAVITIA_FANTASY_API_SUBMIT_SELECTED_PLAYERS_URL = "game/saveselection/";
	private const string QUAVITIA_FANTASY_API_MODIFIED_PLAYERS_SELECTION_URL = "game/modifyselection/";
	private const string QUAVITIA_FANTASY_API_APPLYPURCHASE = "account/applypurchase";
	private const string QUAVITIA_FANTASY_API_ADDFUNDS_URL = "account/addfunds";
	private const string QUAVITIA_FANTASY_API_CHANGEPASSWORD_URL = "account/changepassword";
	private const string QUAVITIA_FANTASY_API_CHANGEEMAIL_URL = "account/changeemail";
	private const string QUAVITIA_FANTASY_API_RESETACCOUNT_URL = "forgotup";
	private const string QUAVITIA_FANTASY_API_REDEEMCODE_URL = "account/bonuscode";
	private const string QUAVITIA_FANTASY_API_REGISTERDEVICE_URL = "android/pushnotification/register";
	private const string QUAVITIA_FANTASY_API_SENDNOTIFICATION_URL = "android/pushnotification/sendnotification";
	private const string QUAVITIA_FANTASY_API_REDEEMLP = "redeemlp";


	/// <summary>
	/// Endpoints whose coroutines add path segments after them. Constants ending in a slash are
	/// followed by values such as username, token, page number or ids, each joined with "/".
	/// </summary>
	private const string QUAVITIA_FANTASY_API_LOGIN_URL = "login/";	
	private const string QUAVITIA_FANTASY_API_MARQUEE_URL = "account/marquee";
	private const string QUAVITIA_FANTASY_API_GAMELIST_URL = "gamelist";
	private const string QUAVITIA_FANTASY_API_LEADERBOARD_URL = "Leaderboard";
	private const string QUAVITIA_FANTASY_API_USERLEADERBOARD_URL = "leaderboard/getuserdata";
	private const string QUAVITIA_FANTASY_API_GAME_DETAILS_URL = "game/detail/";
	private const string QUAVITIA_FANTASY_API_PLAYER_LIST_URL = "game/listplayers/";
	private const string QUAVITIA_FANTASY_API_MY_ACCOUNT_URL = "account/myaccount/";
	private const string QUAVITIA_FANTASY_API_MY_GAMES_URL = "account/games/";
	private const string QUAVITIA_FANTASY_API_TRANSACTIONS_URL = "account/transactions/";
	private const string QUAVITIA_FANTASY_API_GAME_CONTESTANTS_URL = "contestants/";
	private const string QUAVITIA_FANTASY_API_GAME_STANDINGS_URL = "view/";

	#endregion

	#region Fantasy Messages
	/// <summary>
	/// User-facing texts passed to _responseHolder during login. The login coroutine picks one of
	/// them according to the start of the WWW error string.
	/// </summary>
	private const string COULD_NOT_CONNECT = "Could not connect. Please try again.";
	private const string WRONG_USERNAME_PASSWORD = "Wrong username or password.";
	private const string LOGIN_EMPTY_USERNAME_PASSWORD = "Please enter your username and password.";
	private const string LOGGING_IN = "Logging in...";
	private const string LOGIN_FAILED = "Login failed. Please try again.";
    private const string SIGNUP_SUCCESS = "Sign Up Successful. Transferring to Login page in 3 seconds.";
	#endregion

	#region Singleton
	/// <summary>
	/// Written only in Awake. It stays null until an APIManager has woken, and a second instance
	/// that wakes later overwrites the first.
	/// </summary>
	private static APIManager _singleton;
	
	/// <summary>
	/// Static access point for other components. Reading it from another object's Awake can return
	/// null, because Awake order between objects is not fixed.
	/// </summary>
	public static APIManager Singleton {
		get {
			return _singleton;
		}
	}
	#endregion

	#region Properties
	/// <summary>
	/// Holds the LoginData from the most recent login request that got an HTTP response, whatever
	/// its response code. Its _username is reused for contestant URLs and for the account screen
	/// name.
	/// </summary>
	public LoginData SuccessfullyLoggedInAccount {
		get {
			return _successfullyLoggedInAccount;
		}
	}

	/// <summary>
	/// Username and token attached to authenticated requests. The token is filled in by ParseLogin
	/// on response 0, and both fields are set to empty strings by GoToMainLobby(true).
	/// </summary>
	public AccountData LoggedInAccountData {
		get {
			return _loggedInAccountData;
		}
	}

	/// <summary>
	/// True from OnLogIn until GoToMainLobby is called with logOut set. It decides whether the game
	/// list URL carries credentials and whether the leaderboard also fetches the user's own row.
	/// </summary>
	public bool IsAlreadyLoggedIn {
		get {
			return _isAlreadyLoggedIn;
		}
	}

	/// <summary>
	/// Set only when ParseLogin sees response 0. It is true when that login came through the FB
	/// path and false otherwise.
	/// </summary>
	public bool LoggedInViaFB {
		get {
			return _loggedInViaFB;
		}
	}
	#endregion

	#region Private Fields
	/// <summary>
	/// Games that passed the lobby filters in the last ParseGameList. It stays null until the first
	/// list is parsed, which is why ClearGameList checks it.
	/// </summary>
	private List<GameData> _games;
	
    	/// <summary>
    	/// Scene references assigned in the Inspector. Parse methods push their results into these
    	/// managers, so each one used by a request must be set before that request finishes.
    	/// </summary>
    	[SerializeField]
    	private GameManager _gameManager;
    
    	[SerializeField]
    	private MainMenuManager _mainMenuManager;
    
	[SerializeField]
	private GameLobbyManager _gameListManager;
    
    	[SerializeField]
    	private MyGamesManager _myGamesManager;
    
    	[SerializeField]
    	private ViewGameManager _viewGameManager;
    
    	[SerializeField]
    	private MyAccountManager _myAccountManager;
    
    	[SerializeField]
    	private SignUpManager _signupManager;
    
    	[SerializeField]
    	private TransactionHistoryManager _transactionsHistoryManager;
    
    	[SerializeField]
    	private LeaderboardManager _leaderboardManager;
    
    	[SerializeField]
    	private AddFundsManager _addFundsManager;
    
    	[SerializeField]
    	private LoyaltyPointsManager _loyaltyPointsManager;
    
	[SerializeField]
	private QUAVITIAFantasyScreenManager _screenManager;
    
    	[SerializeField]
    	private GameObject _mainMenuButton;
    
    	[SerializeField]
    	private Text _marquee;
    
    	[SerializeField]
    	private GameObject _logOutButton;
    
    	[SerializeField]
    	private GameObject _fantasyNavigationPanel;
    
    	/// <summary>
    	/// Receives login, logout and signup status texts.
    	/// </summary>
    	[SerializeField]
    	private ResponseHolder _responseHolder;
    
    	/// <summary>
    	/// Loading overlay. Several coroutines hide it when they finish, so callers that show it
    	/// depend on those paths to hide it again.
    	/// </summary>
    	[SerializeField]
    	private GameObject _loading;
    
    	/// <summary>
    	/// Prompt shown when the account detail reports validated as 0. _hasDisplayedAlready limits
    	/// it to once per session.
    	/// </summary>
    	[SerializeField]
    	private GameObject _accountValidationPrompt;
    
    	/// <summary>
    	/// Shared message box used by ShowGlobalPrompt. Loyalty point redemption uses it for its
    	/// result.
    	/// </summary>
    	[SerializeField]
    	private GameObject _globalPrompt;
    
    	[SerializeField]
    	private Text _globalPromptText;
    
    	[SerializeField]
	private GameObject _globalPromptLoginButton;

	/// <summary>
	/// Set after the validation prompt has been shown once. OnLogOut resets it, so the next session
	/// can show the prompt again.
	/// </summary>
	private bool _hasDisplayedAlready;
    
    	/// <summary>
    	/// Id of the entry opened in DisplayMyGamesDetail. SubmitSelectedPlayers sends it as
    	/// oldselectionid when it modifies that selection.
    	/// </summary>
    	private int _currentMyGamesId;
    
    	/// <summary>
    	/// Game opened by DisplayGameDetails. GETPlayerList reads its _seriesStageID and
    	/// ParseGameDetails reads its _gameTeams, so it must be set before either request is
    	/// started.
    	/// </summary>
    	private GameData _currentGameData;

	private bool _isAlreadyLoggedIn = false;

	private bool _loggedInViaFB = false;

	/// <summary>
	/// Outcome of the last non-FB signup. OnSignUpSuccessful reads it to choose between logging in
	/// and returning to the login page.
	/// </summary>
	private bool _isSignUpSuccessful = false;

	/// <summary>
	/// Invoked by GoToMainLobby(true) after the session fields are cleared. LoginAccount, LoginAuto
	/// and OnSignUpSuccessful assign it, so one of them must have run before a logout.
	/// </summary>
	private EventCallBack _onLogOut;

	/// <summary>
	/// Invoked only after an FB login succeeds. It is also handed back into LoginAccount when an FB
	/// signup chains into a login.
	/// </summary>
	private EventCallBack _onLogIn;

	/// <summary>
	/// Called only when the contact form POST succeeds; a transport error leaves it uncalled.
	/// </summary>
	private EventCallBack _onCommentSubmission;

	/// <summary>
	/// Password and email changes each keep three callbacks. "Successful" runs on response 0,
	/// "Failed" on any other response code, and "Error" when the request itself fails.
	/// </summary>
	private EventCallBack _onChangePasswordSuccessful;
	
	private EventCallBack _onChangePasswordFailed;
	
	private EventCallBack _onChangePasswordError;
	
	private EventCallBack _onChangeEmailSuccessful;
	
	private EventCallBack _onChangeEmailFailed;

	private EventCallBack _onChangeEmailError;

	/// <summary>
	/// Both callbacks receive a single display string, either taken from the server JSON or a fixed
	/// error text.
	/// </summary>
	private EventCallBackWithResponse _redeemResponse;

	private EventCallBackWithResponse _resetAccountResponse;

	/// <summary>
	/// Credentials kept from SignUpAccount. OnSignUpSuccessful uses them to log in with the account
	/// that was just created.
	/// </summary>
	private LoginData _successfullyLoggedInAccount = new LoginData ();

	private LoginData _successfullyRegisteredAccount = new LoginData ();

	private AccountData _loggedInAccountData = new AccountData ();

	/// <summary>
	/// Replaced by each ParseMyGamesDetail. GETGameDetails reads element 0 in modify mode to
	/// restore the earlier selection.
	/// </summary>
	private List<MyGamesDetailData> _currentMyGamesDetailDataList = new List<MyGamesDetailData>();

	/// <summary>
	/// Set together by DisplayGameContestants and reused by GETGameStandingsByContestant. Standings
	/// therefore refer to the last game whose contestants were requested.
	/// </summary>
	private int _currentSeriesGroupId;

	private int _currentSeriesStageId;

	#endregion

	#region Exposed Fields
	/// <summary>
	/// Chooses which base address Start copies into QUAVITIA_FANTASY_API_MAIN_URL.
	/// </summary>
	[SerializeField]
	private API_Enum _apiToUse;
	
	/// <summary>
	/// When true, ParseGameList parses _gameListingJSON instead of the server text. The request is
	/// still sent, and its body is ignored.
	/// </summary>
	[SerializeField]
    	private bool _testMode;
    
    	[SerializeField]
    	private TextAsset _gameListingJSON;
	#endregion

	/// <summary>
	/// Prefix for every request. It is empty until Start assigns it from _apiToUse.
	/// </summary>
	private string QUAVITIA_FANTASY_API_MAIN_URL = string.Empty;
    
    	#region Show Loading
    	/// <summary>
    	/// Coroutines that call this with false on completion include GETTransactions, POSTSignUp,
    	/// POSTRedeemLP and the login and selection error paths.
    	/// </summary>
    	public void ShowOrHideLoadingPage(bool state)
    	{
        	_loading.SetActive(state);
    	}

    	/// <summary>
    	/// displayLogin controls the prompt's login button. Both the default and every call in this
    	/// class pass false, so the button stays hidden unless another caller asks for it.
    	/// </summary>
    	public void ShowGlobalPrompt(string message, bool displayLogin = false)
    	{
        	_globalPrompt.SetActive(true);
        	_globalPromptText.text = message;
		_globalPromptLoginButton.SetActive(displayLogin);
    	}
    	#endregion
    
    	#region Unity Functions
    	/// <summary>
    	/// The base URL must be chosen before DisplayMarquee starts, because GETMarquee builds its
    	/// URL from it.
    	/// </summary>
    	private void Start () {
		if (_apiToUse == API_Enum.TEST) {
			QUAVITIA_FANTASY_API_MAIN_URL = QUAVITIA_FANTASY_TEST_API_MAIN_URL;
		} else if (_apiToUse == API_Enum.AWS) {
			QUAVITIA_FANTASY_API_MAIN_URL = QUAVITIA_FANTASY_AWS_API_MAIN_URL;
		} else if (_apiToUse == API_Enum.LIVE) {
			QUAVITIA_FANTASY_API_MAIN_URL = QUAVITIA_FANTASY_LIVE_API_MAIN_URL;
		}

        	DisplayMarquee();
    	}
    
    	/// <summary>
    	/// Setting the singleton in Awake makes it available to other components' Start methods,
    	/// which run after every Awake.
    	/// </summary>
    	private void Awake ()
    	{
        	_singleton = this;
    	}
    	#endregion

    	/// <summary>
    	/// Routes signup feedback, either COULD_NOT_CONNECT or the server's error_message, to the
    	/// response holder.
    	/// </summary>
    	public void SignUpResponse(string response)
    	{
        	_responseHolder.DisplaySignUpResponse(response);
    	}

	/// <summary>
	/// The callback is stored before the request starts. POSTContactUs calls it only when the POST
	/// succeeds.
	/// </summary>
	public void SendComment(ContactUsData contactUsData, EventCallBack callback)
	{
		_onCommentSubmission = callback;

		WWWForm form = new WWWForm ();
		form.AddField ("name", contactUsData._name);
		form.AddField ("email", contactUsData._emailAddress);
		form.AddField ("comment", contactUsData._comment);
        	StartCoroutine (POSTContactUs (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_CONTACTUS_URL, form));
	}

	/// <summary>
	/// The loading overlay shown here is hidden by POSTSignUp on both outcomes.
	/// </summary>
	public void SignUpAccount(SignUpData signUpDataVal, bool signUpViaFB = false)
	{
		ShowOrHideLoadingPage (true);

		// The credentials are kept before the request starts, so OnSignUpSuccessful can log in
		// with exactly what was registered.
		_successfullyRegisteredAccount._username = signUpDataVal._username;
		_successfullyRegisteredAccount._password = signUpDataVal._password;

		WWWForm form = new WWWForm ();
		form.AddField ("username", signUpDataVal._username);
		form.AddField ("password", signUpDataVal._password);
		form.AddField ("email", signUpDataVal._emailAddress);
		// The full name is sent under the "firstname" form key.
		form.AddField ("firstname", signUpDataVal._fullName);
        // The flag goes to the server as 1 or 0, and the same bool is passed to POSTSignUp.
        // ParseSignUp uses it to chain an FB signup straight into a login.
        if(signUpViaFB)
        {
		    form.AddField("isFB", 1);
        }
        else
        {
            form.AddField("isFB", 0);
        
        }
        StartCoroutine (POSTSignUp (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_SIGNUP_URL, form, signUpViaFB));
	}

	/// <summary>
	/// Uses the stored username and token, so it needs a prior successful login. On success
	/// POSTAddFunds refreshes the account information to show the new balance.
	/// </summary>
	public void AddFunds(int amount)
	{
        WWWForm form = new WWWForm();
        form.AddField("username", _loggedInAccountData._loggedInUsername);
		form.AddField("amount", amount);
        form.AddField("token", _loggedInAccountData._loggedInToken);
		StartCoroutine (POSTAddFunds (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_ADDFUNDS_URL, form));
	}

	/// <summary>
	/// Forwards the purchase response string unchanged as the "msg" field. As with AddFunds, a
	/// successful POST triggers an account information refresh.
	/// </summary>
	public void ApplyPurchase(string purchaseResponse)
	{
		WWWForm form = new WWWForm();
        form.AddField("username", _loggedInAccountData._loggedInUsername);
        form.AddField("token", _loggedInAccountData._loggedInToken);
        form.AddField("msg", purchaseResponse);
        StartCoroutine(POSTApplyPurchase(QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_APPLYPURCHASE, form));
	}

	/// <summary>
	/// Stores all three callbacks before the request. POSTChangePassword invokes exactly one of
	/// them, chosen by transport error or response code.
	/// </summary>
	public void ChangePassword(string oldPassword, string newPassword, EventCallBack successCallBack, EventCallBack failCallBack, EventCallBack errorCallBack)
	{
		_onChangePasswordSuccessful = successCallBack;
		_onChangePasswordFailed = failCallBack;
		_onChangePasswordError = errorCallBack;

		WWWForm form = new WWWForm();
		form.AddField("username", _loggedInAccountData._loggedInUsername);
		form.AddField ("currentpassword", oldPassword);
		form.AddField ("newpassword", newPassword);
		form.AddField ("token", _loggedInAccountData._loggedInToken);
		StartCoroutine (POSTChangePassword (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_CHANGEPASSWORD_URL, form));
	}

	/// <summary>
	/// Mirrors ChangePassword. The old and new addresses are sent as oldemail and newemail, with
	/// the stored username and token.
	/// </summary>
	public void ChangeEmail(string oldEmail, string newEmail, EventCallBack successCallBack, EventCallBack failCallBack, EventCallBack errorCallBack)
	{
		_onChangeEmailSuccessful = successCallBack;
		_onChangeEmailFailed = failCallBack;
		_onChangeEmailError = errorCallBack;
        
		WWWForm form = new WWWForm();
		form.AddField("username", _loggedInAccountData._loggedInUsername);
		form.AddField ("oldemail", oldEmail);
		form.AddField ("newemail", newEmail);
		form.AddField ("token", _loggedInAccountData._loggedInToken);
		StartCoroutine (POSTChangeEmail (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_CHANGEEMAIL_URL, form));
	}

	/// <summary>
	/// The callback receives the server's error_msg field as a string on any HTTP reply, or a fixed
	/// error text if the request fails.
	/// </summary>
	public void RedeemCode(string code, EventCallBackWithResponse callBack)
	{
		_redeemResponse = callBack;

		WWWForm form = new WWWForm();
		form.AddField("username", _loggedInAccountData._loggedInUsername);
		form.AddField ("bonuscode", code);
		form.AddField ("token", _loggedInAccountData._loggedInToken);
		StartCoroutine (POSTRedeemCode (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_REDEEMCODE_URL, form));
	}

	/// <summary>
	/// The argument named code is sent as the "email" form field. The callback receives a message
	/// string from POSTForgotAccount.
	/// </summary>
	public void ForgotAccount(string code, EventCallBackWithResponse callBack)
	{
		_resetAccountResponse = callBack;
		
		WWWForm form = new WWWForm();
		form.AddField("email", code);
		StartCoroutine (POSTForgotAccount (QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_RESETACCOUNT_URL, form));
	}
    
    	#region APIMethods
    	#region POST
    	/// <summary>
    	/// Builds one form field per selected player. The field name joins the player's series
    	/// question id with its slot number, and the value is the option id. For example,
    	/// seriesQuestionID 12 in slot 3 with option 45 gives questionid_12_3 = 45.
    	/// </summary>
    	public void SubmitSelectedPlayers(bool isModify = false)
    	{
		WWWForm form = new WWWForm ();

		List<SelectedPlayer> selectedPlayers = _gameManager.SelectedPlayerList;

		for (int i = 0; i < selectedPlayers.Count; i++)
		{
			PlayerData data = selectedPlayers[i].PlayerContent.CurrentPlayerData();

			form.AddField("questionid_"+ data._seriesQuestionID + "_" + selectedPlayers[i].SlotNumber, data._optionID);
		}
        
		// Series, stage and option ids come from the game detail currently held by GameManager,
		// which ParseGameDetails fills through UpdateGameInfo.
		form.AddField ("seriesid", _gameManager.CurrentGameDetailContent._seriesID);

		form.AddField ("seriesstageid",_gameManager.CurrentGameDetailContent._seriesStageID);

		form.AddField ("seriesoptionid", _gameManager.CurrentGameDetailContent._seriesOptionID);
        
        // A new entry goes to saveselection. A modification also sends oldselectionid from
        // _currentMyGamesId, so DisplayMyGamesDetail must have run for the entry being changed.
        if(!isModify)
        {
		    StartCoroutine(POSTSelectedPlayers(_loggedInAccountData, form));
        }
        else
        {
            form.AddField("oldselectionid", _currentMyGamesId);
            StartCoroutine(POSTModifiedPlayersSelection(_loggedInAccountData, form));
        }
    	}
    	#endregion

    	#region GET
		/// <summary>
		/// Two paths. The FB path skips the credential check and stores both callbacks. The normal
		/// path needs a non-empty username and password, stores only the logout callback and shows
		/// "Logging in...". With an empty field it shows LOGIN_EMPTY_USERNAME_PASSWORD and sends
		/// nothing.
		/// </summary>
		public void LoginAccount(LoginData loginData, EventCallBack callBackOnLogout, EventCallBack callBackOnLogin, bool isFBLogin = false, string fbUsername = "", string fbEmailAddress = "", string fbUserId = "")
    		{
			if (isFBLogin) {
				_onLogOut = callBackOnLogout;
				_onLogIn = callBackOnLogin;
				StartCoroutine (GETLogin (loginData,isFBLogin, fbUsername, fbEmailAddress, fbUserId));
			}
			else
			{
				if((string.IsNullOrEmpty(loginData._username) || string.IsNullOrEmpty(loginData._password)) && !isFBLogin)
				{
					_responseHolder.DisplayLoginResponse(LOGIN_EMPTY_USERNAME_PASSWORD);
				}
				else
				{
					if(!string.IsNullOrEmpty(loginData._username) && !string.IsNullOrEmpty(loginData._password) && !isFBLogin)
					{
						_responseHolder.DisplayLoginResponse(LOGGING_IN);
						StartCoroutine (GETLogin (loginData,isFBLogin, fbUsername, fbEmailAddress, fbUserId));
						// Assigning the callback after StartCoroutine still happens before the
						// response is handled, because GETLogin runs synchronously only up to its
						// first yield on the request.
						_onLogOut = callBackOnLogout;
					}
				}
			}
    		}
        
        
    	/// <summary>
    	/// OnLogOut clears the session and runs the stored logout callback through GoToMainLobby
    	/// before the screen moves to page 16.
    	/// </summary>
    	public void LogOutAccount()
    	{
        	OnLogOut();
        	_screenManager.GoToPage(16);
    	}
		
		public void DisplayMarquee()
		{
			StartCoroutine (GETMarquee ());
		}
        
        public void DisplayAccountInformation()
        {
            StartCoroutine (GETAccountInformation (_loggedInAccountData));
        }
        
    	/// <summary>
    	/// When logged in, the user's own row is fetched alongside the full board. The two requests
    	/// run concurrently, so either may finish and display first.
    	/// </summary>
    	public void DisplayLeaderboard(string category)
    	{
		if (IsAlreadyLoggedIn) 
		{
			WWWForm form = new WWWForm();
			form.AddField("username", _loggedInAccountData._loggedInUsername);
			StartCoroutine( GETUserLeaderboardInfo(form));
		}
		StartCoroutine (GETLeaderboard (_loggedInAccountData, category));
    	}
        
    	public void DisplayMyGames(int pageToLoad)
    	{
        	StartCoroutine (GETMyGames (_loggedInAccountData, pageToLoad));
    	}

		/// <summary>
		/// The ids are stored before the request because GETGameContestants, and later
		/// GETGameStandingsByContestant, read them from the fields rather than from parameters.
		/// </summary>
		public void DisplayGameContestants(int seriesGroupId, int seriesStageId)
		{
			_currentSeriesGroupId = seriesGroupId;
			_currentSeriesStageId = seriesStageId;
			StartCoroutine (GETGameContestants());
		}

		/// <summary>
		/// Uses the stored group and stage ids from the last DisplayGameContestants with the given
		/// username, so it should follow that call.
		/// </summary>
		public void GetGameStandingsByContestant(string username)
		{
			StartCoroutine (GETGameStandingsByContestant (username));
		}
        
    	/// <summary>
    	/// Keeps the id for a later modify submission. ParseMyGamesDetail then opens the game in
    	/// modify mode.
    	/// </summary>
    	public void DisplayMyGamesDetail(int gameId)
    	{
		_currentMyGamesId = gameId;
        	StartCoroutine (GETMyGamesDetail (_loggedInAccountData, gameId));
    	}
        
   	public void DisplayTransactions(int pageToLoad)
    	{
        	StartCoroutine (GETTransactions (_loggedInAccountData, pageToLoad));
    	}
        
    	public void DisplayGameList(GameLobbyManager.GameLobbyControls gameControls)
    	{
		StartCoroutine (GETGameList (_loggedInAccountData, gameControls));
    	}
         
    	/// <summary>
    	/// _currentGameData is set before the request because the player list request and
    	/// ParseGameDetails both read it. Page 5 opens immediately, without waiting for the
    	/// response.
    	/// </summary>
    	public void DisplayGameDetails(GameData gameLobby, bool isModify = false)
    	{
        	_currentGameData = gameLobby;

		if (isModify) {
			_gameManager.ModifyMode();
		}

        	StartCoroutine( GETGameDetails (_loggedInAccountData, _currentGameData, isModify));
		_screenManager.GoToPage(5);
    	}
        
    	public void DisplayPlayerList(GameDetail.QuestionOptionList option)
    	{
		StartCoroutine (GETPlayerList (_loggedInAccountData, option));
    	}
    
	public void DisplayLPItems()
	{
		StartCoroutine (GETLPItems());
	}
    
	/// <summary>
	/// Unlike the other account actions, the item, username, token and contact fields all travel in
	/// the form body. POSTRedeemLP shows the result and hides the loading overlay.
	/// </summary>
	public void RedeemLP(string itemName, string fullName, string email, string phoneNumber, string date)
	{
		WWWForm form = new WWWForm();
		form.AddField("item", itemName);
		form.AddField("username", _loggedInAccountData._loggedInUsername);
		form.AddField("token", _loggedInAccountData._loggedInToken);
		form.AddField("fullname", fullName);
		form.AddField("emailaddress", email);
		form.AddField("phone", phoneNumber);
		form.AddField("date", date);
		StartCoroutine (POSTRedeemLP (form));
	}
    	#endregion
    
    	#region Coroutines
    	/// <summary>
    	/// Shows the "marquee" field of the first element of the marquee array when response is 0.
    	/// On a transport error or another code, the previous text stays.
    	/// </summary>
    	private IEnumerator GETMarquee ()
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_MARQUEE_URL;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            //Use this for catching error when connecting to API
        	}
        	else
        	{
            		SimpleJSON.JSONNode marqueeJSON = SimpleJSON.JSONNode.Parse(httpResponse.text);
            
            		if(marqueeJSON["response"].AsInt == 0)
            		{
                		_marquee.text = marqueeJSON["marquee"][0]["marquee"];
            		}
        	}
    	}
        
   	 /// <summary>
   	 /// The password is URL-escaped as a path segment, and the username is inserted as it stands.
   	 /// For example, a password of "a/b" becomes "a%2Fb", so it stays one segment.
   	 /// </summary>
   	 private IEnumerator GETLogin (LoginData loginData, bool isFBLogin, string fbUsername, string fbEmailAddress, string fbUserId)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_LOGIN_URL + loginData._username + "/" + Uri.EscapeDataString(loginData._password);
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	// Errors are classified by their leading text. "Could not..." maps to
        	// COULD_NOT_CONNECT, "500..." maps to a generic login error, and anything else, such
        	// as "401 Unauthorized", is reported as a wrong username or password.
        	if(httpResponse.error != null)
        	{
            		ShowOrHideLoadingPage(false);
            		if(httpResponse.error.StartsWith("Could not"))
            		{
                		_responseHolder.DisplayLoginResponse(COULD_NOT_CONNECT);
            		}
            		else if (httpResponse.error.StartsWith("500"))
            		{
            			_responseHolder.DisplayLoginResponse("Login Error. Please try again.");
            		}
            		else
            		{
                		_responseHolder.DisplayLoginResponse(WRONG_USERNAME_PASSWORD);
            		}
        	}
        	else
        	{
            		// Stored before parsing because ParseLogin copies
            		// _successfullyLoggedInAccount._username into the logged-in account data.
            		_successfullyLoggedInAccount = loginData;
            		ParseLogin (httpResponse.text, isFBLogin, fbUsername,fbEmailAddress, fbUserId);
        	}
    	}

    	/// <summary>
    	/// The path is account/myaccount/{username}/{token}. ParseAccountInformation distributes
    	/// the result to four managers.
    	/// </summary>
    	private IEnumerator GETAccountInformation (AccountData accountData)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_MY_ACCOUNT_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseAccountInformation(httpResponse.text);
        	}
    	}
        
    	/// <summary>
    	/// The path ends with the page number, for example .../account/games/user/token/2 for page
    	/// 2. It defaults to 1.
    	/// </summary>
    	private IEnumerator GETMyGames (AccountData accountData, int pageNumberToLoad = 1)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_MY_GAMES_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken + 
            "/" + pageNumberToLoad;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseMyGames(httpResponse.text);
        	}
    	}

		/// <summary>
		/// Builds contestants/{group}/{stage}/{username} from the stored ids and the last login
		/// username. Page 17 is opened before parsing, so the managers fill an already visible
		/// page.
		/// </summary>
		private IEnumerator GETGameContestants ()
		{
			string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_GAME_CONTESTANTS_URL + _currentSeriesGroupId + "/" + _currentSeriesStageId + "/" + _successfullyLoggedInAccount._username;

			WWW httpResponse = new WWW (url);

			yield return httpResponse;

			if (httpResponse.error != null) {

			} else {
				_screenManager.GoToPage(17);
				ParseGameContestants (httpResponse.text);
			}
		}

		/// <summary>
		/// Same group and stage as the last contestants request, but with the username passed in,
		/// so any contestant's standings can be viewed.
		/// </summary>
		private IEnumerator GETGameStandingsByContestant (string username)
		{
			string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_GAME_STANDINGS_URL + _currentSeriesGroupId +
				"/" + _currentSeriesStageId + "/" + username;

			WWW httpResponse = new WWW (url);
			
			yield return httpResponse;
			
			if (httpResponse.error != null) {
				
			} else {
				ParseGameStandingsByContestant (httpResponse.text);
			}
		}
        
    	/// <summary>
    	/// Shares the my-games base with GETMyGames and appends /detail/{gameId} after the token.
    	/// </summary>
    	private IEnumerator GETMyGamesDetail (AccountData accountData, int gameId)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_MY_GAMES_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken + 
            "/detail/" + gameId;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseMyGamesDetail(httpResponse.text);
        	}
    	}
        
    	/// <summary>
    	/// The loading overlay is hidden after both success and failure, because the call sits
    	/// outside the branch.
    	/// </summary>
    	private IEnumerator GETTransactions (AccountData accountData, int pageNumberToLoad = 1)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_TRANSACTIONS_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken + 
            "/" + pageNumberToLoad;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseTransactions(httpResponse.text);
        	}

        	ShowOrHideLoadingPage(false);
    	}
        
		/// <summary>
		/// Passing form data to WWW sends a POST, so the username travels in the body even though
		/// the method is named GET.
		/// </summary>
		private IEnumerator GETUserLeaderboardInfo (WWWForm form)
		{
			string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_USERLEADERBOARD_URL;

			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if(httpResponse.error != null)
			{
				
			}
			else
			{
				ParseUserLeaderboardInfo(httpResponse.text);
			}
		}
		
    	/// <summary>
    	/// The category is joined to "Leaderboard" with no separator, so the caller must supply any
    	/// slash. For example, "/weekly" gives .../Leaderboard/weekly.
    	/// </summary>
    	private IEnumerator GETLeaderboard (AccountData accountData, string category)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_LEADERBOARD_URL + category;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseLeaderboard(httpResponse.text);
        	}
    	}
        
    	/// <summary>
    	/// Logged-in users get gamelist/{username}/{token}, while guests get the plain gamelist
    	/// endpoint. The login flag is read when the coroutine starts.
    	/// </summary>
    	private IEnumerator GETGameList (AccountData accountData, GameLobbyManager.GameLobbyControls gameControls)
    	{
        	string url = string.Empty;
        
		if(_isAlreadyLoggedIn)
        	{
            		url = QUAVITIA_FANTASY_API_MAIN_URL + "gamelist/" + accountData._loggedInUsername + "/"+ accountData._loggedInToken;
        	}
        	else
        	{
            		url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_GAMELIST_URL;
        	}

        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseGameList(httpResponse.text, gameControls);
        	}
    	}
        
    	/// <summary>
    	/// The path carries seriesID, seriesStageID and the game's _ID, in that order, after the
    	/// username and token.
    	/// </summary>
    	private IEnumerator GETGameDetails (AccountData accountData, GameData gameLobbyData, bool isModify = false)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_GAME_DETAILS_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken + 
            "/" + gameLobbyData._seriesID + "/" + gameLobbyData._seriesStageID + "/" + gameLobbyData._ID;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseGameDetails(httpResponse.text);

			// In modify mode the earlier selection is applied only after ParseGameDetails has
			// loaded the game's options. It comes from entry 0 of the list that ParseMyGamesDetail
			// stored just before opening this game.
			if(isModify)
			{
				_gameManager.SetSelectedPlayersList(_currentMyGamesDetailDataList[0]._selectionInMatch, _currentMyGamesDetailDataList[0]._categoryID);
			}
        	}
    	}
        
    	/// <summary>
    	/// The stage id comes from _currentGameData, not from the option, so DisplayGameDetails
    	/// must already have set the current game.
    	/// </summary>
    	private IEnumerator GETPlayerList (AccountData accountData, GameDetail.QuestionOptionList gameDetailOption)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_PLAYER_LIST_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken + 
            "/" + gameDetailOption._questionID + "/" + gameDetailOption._categoryID + "/" + _currentGameData._seriesStageID;
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParsePlayerList(httpResponse.text);
        	}
    	}

		/// <summary>
		/// A transport error marks signup as failed and shows COULD_NOT_CONNECT. The overlay shown
		/// by SignUpAccount is hidden on both paths.
		/// </summary>
		private IEnumerator POSTSignUp(string url, WWWForm form, bool signUpViaFB = false)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {
				_isSignUpSuccessful = false;
				SignUpResponse(COULD_NOT_CONNECT);
			} else {
				ParseSignUp (httpResponse.text, signUpViaFB);
			}

            ShowOrHideLoadingPage(false);
		}

		private IEnumerator POSTContactUs(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {

			} else {
				_onCommentSubmission();
			}
		}

		private IEnumerator POSTAddFunds(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {

			} else {
				DisplayAccountInformation();
			}
		}

		private IEnumerator POSTApplyPurchase(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {
				
			} else {
				DisplayAccountInformation();
			}
		}

		/// <summary>
		/// The error callback covers transport failures. For a reply, response 0 calls the success
		/// callback and any other code calls the failed callback.
		/// </summary>
		private IEnumerator POSTChangePassword(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {
				_onChangePasswordError();
			} else {

				SimpleJSON.JSONNode changeJSON = SimpleJSON.JSONNode.Parse(httpResponse.text);
				
				if(changeJSON["response"].AsInt == 0)
				{
					_onChangePasswordSuccessful();
				}
				else
				{
					_onChangePasswordFailed();
				}
			}
		}

		private IEnumerator POSTChangeEmail(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);
			
			yield return httpResponse;
			
			if (httpResponse.error != null) {
				_onChangeEmailError();
			} else {
				
				SimpleJSON.JSONNode changeJSON = SimpleJSON.JSONNode.Parse(httpResponse.text);
				
				if(changeJSON["response"].AsInt == 0)
				{
					_onChangeEmailSuccessful();
				}
				else
				{
					_onChangeEmailFailed();
				}
			}
		}

		/// <summary>
		/// On a reply, the callback gets the value at position 1, the second entry, of the parsed
		/// JSON. It is passed by position, whatever its key.
		/// </summary>
		private IEnumerator POSTForgotAccount(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {
				_resetAccountResponse("Error. Please try again later.");
			} else {
				SimpleJSON.JSONNode resetAccountResponse = SimpleJSON.JSONNode.Parse(httpResponse.text);
				_resetAccountResponse(resetAccountResponse[1]);
			}
		}

		/// <summary>
		/// The error_msg field is passed even on success, so the server's text is what the user
		/// sees for every outcome.
		/// </summary>
		private IEnumerator POSTRedeemCode(string url, WWWForm form)
		{
			WWW httpResponse = new WWW(url, form.data, form.headers);

			yield return httpResponse;

			if (httpResponse.error != null) {
				_redeemResponse("Error. Please try again later.");
			} else {
				SimpleJSON.JSONNode redeemResponse = SimpleJSON.JSONNode.Parse(httpResponse.text);
				_redeemResponse(redeemResponse["error_msg"]);
			}
		}

    	/// <summary>
    	/// Only transport errors hide the overlay here. On a reply, ParseSelectedPlayers hides it
    	/// when response is 0.
    	/// </summary>
    	private IEnumerator POSTSelectedPlayers(AccountData accountData, WWWForm form)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_SUBMIT_SELECTED_PLAYERS_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken;
        
        	WWW httpResponse = new WWW(url, form.data, form.headers);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            		ShowOrHideLoadingPage(false);
            		_gameManager.DisplayPrompt("Error. Please try again later.");
        	}
        	else
        	{
            		ParseSelectedPlayers(httpResponse.text);
        	}
    	}
        
    	/// <summary>
    	/// Same flow as POSTSelectedPlayers against modifyselection. The form already holds
    	/// oldselectionid from SubmitSelectedPlayers.
    	/// </summary>
    	private IEnumerator POSTModifiedPlayersSelection(AccountData accountData, WWWForm form)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_MODIFIED_PLAYERS_SELECTION_URL + accountData._loggedInUsername + "/" + accountData._loggedInToken;
        
        	WWW httpResponse = new WWW(url, form.data, form.headers);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            		ShowOrHideLoadingPage(false);
            		_gameManager.DisplayPrompt("Error. Please try again later.");
        	}
        	else
        	{
            		ParseModifiedPlayersSelection(httpResponse.text);
        	}
    	}
    
    	private IEnumerator GETLPItems()
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + "lplist";
        
        	WWW httpResponse = new WWW(url);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            
        	}
        	else
        	{
            		ParseLPItemsList(httpResponse.text);
        	}
    	}
    
    	/// <summary>
    	/// Shows either the WWW error text or the server's "message" field in the global prompt,
    	/// then hides the loading overlay in both cases.
    	/// </summary>
    	private IEnumerator POSTRedeemLP(WWWForm form)
    	{
        	string url = QUAVITIA_FANTASY_API_MAIN_URL + QUAVITIA_FANTASY_API_REDEEMLP;
        
        	WWW httpResponse = new WWW(url, form.data, form.headers);
        
        	yield return httpResponse;
        
        	if(httpResponse.error != null)
        	{
            		ShowGlobalPrompt(httpResponse.error, false);
        	}
        	else
        	{
            		SimpleJSON.JSONNode redeemJSON = SimpleJSON.JSONNode.Parse(httpResponse.text);
            		ShowGlobalPrompt(redeemJSON["message"], false);
        	}
        
        	ShowOrHideLoadingPage(false);
    	}
    	#endregion
    
    	#region Parsing
    	/// <summary>
    	/// On response 0, turns each lplist entry into an item with id, description and integer
    	/// amount, then passes the whole list to the loyalty points manager.
    	/// </summary>
    	private void ParseLPItemsList(string jsonText)
    	{
        	SimpleJSON.JSONNode lpInfoJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if (lpInfoJSON["response"].AsInt == 0)
        	{
            		List<LoyaltyPointsItemInfo> lpInfoList = new List<LoyaltyPointsItemInfo>();

            		for (int i = 0; i < lpInfoJSON["lplist"].AsArray.Count; i++)
            		{
                		LoyaltyPointsItemInfo lpInfo = new LoyaltyPointsItemInfo();
                
                		lpInfo._itemID = lpInfoJSON["lplist"][i]["item"];
                		lpInfo._description = lpInfoJSON["lplist"][i]["description"];
                		lpInfo._amount = lpInfoJSON["lplist"][i]["amount"].AsInt;
                
                		lpInfoList.Add(lpInfo);
            		}
            
            		_loyaltyPointsManager.DisplayLPItemsList(lpInfoList);
        	}
    	}
    
    	/// <summary>
    	/// Response 0 stores the token and username, then runs OnLogIn. Response 1 on the FB path
    	/// registers a new account instead of reporting failure. Other codes leave the screen as it
    	/// is.
    	/// </summary>
    	private void ParseLogin (string jsonText, bool isFBLogin, string fbUsername, string fbEmailAdress, string fbUserId)
    	{
        	SimpleJSON.JSONNode loginJSON = SimpleJSON.JSONNode.Parse(jsonText);

        
        	if(loginJSON["response"].AsInt == 0)
        	{
			_loggedInAccountData._loggedInUsername = _successfullyLoggedInAccount._username;
			_loggedInAccountData._loggedInToken = loginJSON["token"];
            		// OnLogIn runs before the FB callback, so the callback sees the logged-in flag
            		// already set and the main page already requested.
            		OnLogIn();
			if(isFBLogin)
			{
				_loggedInViaFB = true;
				_onLogIn();
			}
			else
			{
				_loggedInViaFB = false;
			}
        	}
        	else if(loginJSON["response"].AsInt == 1)
        	{
			if(isFBLogin)
			{
				// Builds the FB signup from the login attempt's username and a password made of
				// the fixed prefix and fbUserId. For example, fbUserId "123" gives "PBAFB-123".
				// SignUpAccount with true then chains back into login through ParseSignUp.
				SignUpData fbData = new SignUpData();

				fbData._emailAddress = fbEmailAdress;
				fbData._fullName = fbUsername;
				fbData._username = _successfullyLoggedInAccount._username;
				fbData._password = "PBAFB-" + fbUserId;

				SignUpAccount(fbData, true);
			}
			else
			{
				_responseHolder.DisplayLoginResponse(LOGIN_FAILED);
			}
        	}
    	}

    	/// <summary>
    	/// Only acts on response 0. The username comes from the last login rather than the reply,
    	/// and every other field comes from the first accountDetail entry.
    	/// </summary>
    	private void ParseAccountInformation (string jsonText)
    	{
        	SimpleJSON.JSONNode myAccountJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(myAccountJSON["response"].AsInt == 0)
        	{
            		MyAccountInfo accountInfo = new MyAccountInfo();
            
            		accountInfo._username = _successfullyLoggedInAccount._username;
            		accountInfo._name = myAccountJSON["accountDetail"][0]["name"];
            		accountInfo._balance = myAccountJSON["accountDetail"][0]["balance"].AsInt;
            		accountInfo._emailAddress = myAccountJSON["accountDetail"][0]["emailAddress"];
            		accountInfo._lpBalance = myAccountJSON["accountDetail"][0]["loyaltypoints"].AsInt;
            		
			// Validated 1 hides the prompt. Validated 0 shows it only if it has not been shown
			// this session. Any other value leaves the prompt as it is.
			if(myAccountJSON["accountDetail"][0]["validated"].AsInt == 1)
			{
                		_accountValidationPrompt.SetActive(false);
			}
			else if(myAccountJSON["accountDetail"][0]["validated"].AsInt == 0 && !_hasDisplayedAlready)
			{
				_accountValidationPrompt.SetActive(true);
				_hasDisplayedAlready = true;
			}
            
            		// One MyAccountInfo instance is shared by all four managers, so each receives
            		// the same object.
            		_myAccountManager.UpdateInfo(accountInfo);
            		_mainMenuManager.UpdateInfo(accountInfo);
            		_addFundsManager.UpdateInfo(accountInfo);
            		_loyaltyPointsManager.UpdateInfo(accountInfo);
        	}
    	}

		/// <summary>
		/// Response 0 completes signup: the FB path logs straight in, and a normal signup waits for
		/// OnSignUpSuccessful. Response 1 shows the server's error_message.
		/// </summary>
		private void ParseSignUp (string jsonText, bool signUpViaFB)
		{
			SimpleJSON.JSONNode signupJSON = SimpleJSON.JSONNode.Parse(jsonText);

			if (signupJSON == null) {
				return;
			}

			if (signupJSON ["response"].AsInt == 0) {
                if (signUpViaFB)
                {
                    // Logs in again with the LoginData kept from the FB login attempt and the
                    // callbacks stored then, passing true so the FB path runs.
                    LoginAccount(_successfullyLoggedInAccount, _onLogOut, _onLogIn, true);
                }
                else
                {
                    // The flag is read later by OnSignUpSuccessful, which logs in with
                    // _successfullyRegisteredAccount.
                    _isSignUpSuccessful = true;
                    _signupManager.ClearInputFields();
                    _signupManager.DisplayLoginPrompt();
                }
			} else if (signupJSON ["response"].AsInt == 1) {

				string errorMsg = signupJSON ["error_message"];

				if(signUpViaFB)
				{
					if(errorMsg.Contains("already in use"))
					{
					}
					SignUpResponse(errorMsg);
				}
				else
				{
					_isSignUpSuccessful = false;
					SignUpResponse(errorMsg);
				}
			} 
		}

		/// <summary>
		/// Handles response 0 only. If the reply carries both funds messages, they are joined into
		/// one prompt and the success callback is skipped.
		/// </summary>
		private void ParseSelectedPlayers(string jsonText)
		{
			SimpleJSON.JSONNode submitJSON = SimpleJSON.JSONNode.Parse(jsonText);

			if(submitJSON["response"].AsInt == 0)
			{
                		ShowOrHideLoadingPage(false);
				string action = submitJSON["saveselection"]["action"];
				string insufficientFunds = submitJSON["saveselection"]["errors"]["Insuficent_Funds"];
				string addFunds = submitJSON["saveselection"]["errors"]["Add_Funds_Invitation"];
				string actionMsg = string.Empty;

				if(!string.IsNullOrEmpty(insufficientFunds) && !string.IsNullOrEmpty(addFunds))
				{
					actionMsg = insufficientFunds + ". " + addFunds;
				}
				else
				{
					// The server's action word is wrapped into the prompt. For example, action
					// "success" reads "Submission successful.".
					actionMsg = "Submission " + action + "ful.";
					_gameManager.OnSubmissionSuccess();
				}

				_gameManager.DisplayPrompt(actionMsg);
			}
		}

		/// <summary>
		/// Same funds check as ParseSelectedPlayers, but a successful modification shows a fixed
		/// confirmation instead of the action word.
		/// </summary>
		private void ParseModifiedPlayersSelection(string jsonText)
		{
			SimpleJSON.JSONNode submitJSON = SimpleJSON.JSONNode.Parse(jsonText);
			
			if(submitJSON["response"].AsInt == 0)
			{
                		ShowOrHideLoadingPage(false);
				string action = submitJSON["saveselection"]["action"];
				string insufficientFunds = submitJSON["saveselection"]["errors"]["Insuficent_Funds"];
				string addFunds = submitJSON["saveselection"]["errors"]["Add_Funds_Invitation"];
				string actionMsg = string.Empty;
				
				if(!string.IsNullOrEmpty(insufficientFunds) && !string.IsNullOrEmpty(addFunds))
				{
					actionMsg = insufficientFunds + ". " + addFunds;
				}
				else
				{
					actionMsg = "Your team has been successfully submitted.";
					_gameManager.OnSubmissionSuccess();
				}
				
				_gameManager.DisplayPrompt(actionMsg);
			}
		}
		
    	/// <summary>
    	/// Copies the paging counters and one Game per entry of myGames.Games into MyGamesData,
    	/// then hands the whole page to the my-games manager.
    	/// </summary>
    	private void ParseMyGames (string jsonText)
    	{
        	SimpleJSON.JSONNode myGamesJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(myGamesJSON["response"].AsInt == 0)
        	{
            		MyGamesData gamesData = new MyGamesData();
            		gamesData._currentPage = myGamesJSON["myGames"]["currentpage"].AsInt;
            		gamesData._totalPages = myGamesJSON["myGames"]["totalpages"].AsInt;
            
            		List<MyGamesData.Game> games = new List<MyGamesData.Game>();
            
            		for (int i = 0; i < myGamesJSON["myGames"]["Games"].AsArray.Count; i++)
            		{
                		MyGamesData.Game game = new MyGamesData.Game();
                
                		game._number = myGamesJSON["myGames"]["Games"][i]["NUMBER"].AsInt;
                		game._date = myGamesJSON["myGames"]["Games"][i]["DATE"];
                		game._comment = myGamesJSON["myGames"]["Games"][i]["COMMENT"];
                		game._status = myGamesJSON["myGames"]["Games"][i]["STATUS"];
                		game._winnings = myGamesJSON["myGames"]["Games"][i]["WINNINGS"].AsInt;
                		game._entryFee = myGamesJSON["myGames"]["Games"][i]["ENTRYFEE"].AsInt;
                		game._seriesGroupId = myGamesJSON["myGames"]["Games"][i]["SERIESGROUPID"].AsInt;
                		game._seriesId = myGamesJSON["myGames"]["Games"][i]["SERIESID"].AsInt;
                		game._seriesStageId = myGamesJSON["myGames"]["Games"][i]["SERIESSTAGEID"].AsInt;
                		game._detail = myGamesJSON["myGames"]["Games"][i]["DETAIL"];
                		game._gameId = myGamesJSON["myGames"]["Games"][i]["GAMEID"].AsInt;

                		games.Add(game);
            		}
            
            		gamesData._games = games;
            
            		_myGamesManager.DisplayMyGames(gamesData);
        	}
    	}
        
    	/// <summary>
    	/// Builds one detail record per myGames.Games entry. It stores the list for modify mode and
    	/// then reopens the first entry as a game in modify mode.
    	/// </summary>
    	private void ParseMyGamesDetail (string jsonText)
    	{
        	SimpleJSON.JSONNode myGamesJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(myGamesJSON["response"].AsInt == 0)
        	{
            		List<MyGamesDetailData> myGamesDetailList = new List<MyGamesDetailData>();
            
            		for (int i = 0; i < myGamesJSON["myGames"]["Games"].AsArray.Count; i++)
            		{
                		MyGamesDetailData detail = new MyGamesDetailData();
                
                		detail._poolID = myGamesJSON["myGames"]["Games"][i]["poolid"].AsInt;
                		detail._poolName = myGamesJSON["myGames"]["Games"][i]["poolname"];
                		detail._amount = myGamesJSON["myGames"]["Games"][i]["amount"].AsInt;
                		detail._prize = myGamesJSON["myGames"]["Games"][i]["prize"].AsInt;
                		detail._players = myGamesJSON["myGames"]["Games"][i]["numplayers"].AsInt;
                		// These four ids are read by position, indices 5 to 8 of the entry, rather
                		// than by key. Reordering the server fields would change which values land
                		// here.
                		detail._seriesID = myGamesJSON["myGames"]["Games"][i][5].AsInt;
                		detail._seriesStageID = myGamesJSON["myGames"]["Games"][i][6].AsInt;
                		detail._seriesOptionID = myGamesJSON["myGames"]["Games"][i][7].AsInt;
                		detail._selectionsID = myGamesJSON["myGames"]["Games"][i][8].AsInt;
                		detail._sportName = myGamesJSON["myGames"]["Games"][i]["sportname"];
                		detail._typeName = myGamesJSON["myGames"]["Games"][i]["typename"];
                		detail._budget = myGamesJSON["myGames"]["Games"][i]["budget"].AsInt;
                		detail._finalBudget = myGamesJSON["myGames"]["Games"][i]["finalbudget"].AsInt;
                		detail._totalSelections = myGamesJSON["myGames"]["Games"][i]["TotalSelections"].AsInt;
                		detail._startDate = myGamesJSON["myGames"]["Games"][i]["STARTDATE"];
                		detail._endDate = myGamesJSON["myGames"]["Games"][i]["ENDDATE"];
                		detail._statusMessage = myGamesJSON["myGames"]["Games"][i]["statusmsg"];
                		detail._comment = myGamesJSON["myGames"]["Games"][i]["COMMENT"];
                		detail._status = myGamesJSON["myGames"]["Games"][i]["STATUS"];
                		detail._winnings = myGamesJSON["myGames"]["Games"][i]["WINNINGS"].AsInt;
                		detail._entryFee = myGamesJSON["myGames"]["Games"][i]["ENTRYFEE"].AsInt;
                		detail._statusURL = myGamesJSON["myGames"]["Games"][i]["STATUS_URL"];
                
                		List<MyGamesDetailData.TeamsInMatch> teamsInMatch = new List<MyGamesDetailData.TeamsInMatch>();

                		for (int j = 0; j < myGamesJSON["myGames"]["Games"][i]["TEAMS_IN_MATCH"].AsArray.Count; j++)
                		{
                    			MyGamesDetailData.TeamsInMatch teams = new MyGamesDetailData.TeamsInMatch();
                    
                    			teams._home = myGamesJSON["myGames"]["Games"][i]["TEAMS_IN_MATCH"][j]["home"];
                    			teams._visit = myGamesJSON["myGames"]["Games"][i]["TEAMS_IN_MATCH"][j]["visit"];
                    
                    			teamsInMatch.Add(teams);
                		}
                
                		detail._teamsInMatch = teamsInMatch;
                
                		// The four question groups are read from fixed keys C, F, G and U under
                		// QUESTIONS.
                		MyGamesDetailData.Questions.QuestionInfo questionC = new MyGamesDetailData.Questions.QuestionInfo();
                
                		questionC._questionID = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["C"]["questionId"].AsInt;
                		questionC._questionNumberSelection = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["C"]["questionNumSelection"].AsInt;
                
                		detail._questions._questionC = questionC;
                
                		MyGamesDetailData.Questions.QuestionInfo questionF = new MyGamesDetailData.Questions.QuestionInfo();
                
                		questionF._questionID = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["F"]["questionId"].AsInt;
                		questionF._questionNumberSelection = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["F"]["questionNumSelection"].AsInt;
                
                		detail._questions._questionF = questionF;
                
                		MyGamesDetailData.Questions.QuestionInfo questionG = new MyGamesDetailData.Questions.QuestionInfo();
                
                		questionG._questionID = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["G"]["questionId"].AsInt;
                		questionG._questionNumberSelection = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["G"]["questionNumSelection"].AsInt;
                
                		detail._questions._questionG = questionG;
                
                		MyGamesDetailData.Questions.QuestionInfo questionU = new MyGamesDetailData.Questions.QuestionInfo();
                
                		questionU._questionID = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["U"]["questionId"].AsInt;
                		questionU._questionNumberSelection = myGamesJSON["myGames"]["Games"][i]["QUESTIONS"]["U"]["questionNumSelection"].AsInt;
                
                		detail._questions._questionU = questionU;
                
                		List<MyGamesDetailData.SelectionInMatch> selectionInMatch = new List<MyGamesDetailData.SelectionInMatch>();

				for (int j = 0; j < myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"].AsArray.Count; j++)
				{
					MyGamesDetailData.SelectionInMatch selection = new MyGamesDetailData.SelectionInMatch();
					
					selection._idx = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["idx"].AsInt;
					selection._question = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["question"];
					selection._questionID = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["questionId"].AsInt;
					selection._questionNumberSelection = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["questionNumSelection"].AsInt;
					selection._questionOptionID = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["questionoptionid"].AsInt;
					selection._questionOptionIDName = myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["questionoptionidName"];
					// The cost arrives as a float and is rounded with Mathf.RoundToInt, which
					// sends halves to the even integer. For example, 7.6 becomes 8 and 12.5
					// becomes 12.
					selection._questionOptionIDCost = Mathf.RoundToInt(myGamesJSON["myGames"]["Games"][i]["SELECTION_IN_MATCH"][j]["questionoptionidcost"].AsFloat);
					
					selectionInMatch.Add(selection);
				}
				
				detail._selectionInMatch = selectionInMatch;

				detail._categoryID = myGamesJSON["myGames"]["Games"][i]["categoryid"].AsInt;
                
                		myGamesDetailList.Add(detail);
            		}
            
            		_currentMyGamesDetailDataList = myGamesDetailList;

			// Rebuilds a lobby-style GameData from the first detail entry so that
			// DisplayGameDetails can reopen it. _ID takes the series option id, and the fields the
			// detail lacks get empty or false values.
			GameData gameData = new GameData();
			gameData._seriesID = myGamesDetailList[0]._seriesID;
			gameData._seriesStageID = myGamesDetailList[0]._seriesStageID;
			gameData._seriesName = myGamesDetailList[0]._poolName;
			gameData._seasonal = string.Empty;
			gameData._sportName = myGamesDetailList[0]._sportName;
			gameData._typeName = myGamesDetailList[0]._typeName;
			gameData._budget = myGamesDetailList[0]._budget;
			gameData._startDate = myGamesDetailList[0]._startDate;
			gameData._endDate = myGamesDetailList[0]._endDate;
			gameData._publishDate = myGamesDetailList[0]._date;
			gameData._gameOfTheWeek = string.Empty;
			gameData._specialGame = false;
			gameData._imageSRC = string.Empty;
			gameData._gameTitle = string.Empty;
			gameData._gameMode = string.Empty;
			gameData._gameOrderTop = 0;
			gameData._logoSRC = string.Empty;
			gameData._description = string.Empty;
			gameData._useNewInterface = false;
			gameData._fee = myGamesDetailList[0]._entryFee;
			gameData._players = myGamesDetailList[0]._players;
			gameData._prize = myGamesDetailList[0]._prize;
			gameData._ID = myGamesDetailList[0]._seriesOptionID;
			gameData._isGuaranteedGame = false;
			gameData._isMultipleEntry = false;
			gameData._isQualifiers = false;
			gameData._is50payout = false;

			List<GameData.GameTeams> gameTeams = new List<GameData.GameTeams>();
			for(int i = 0 ; i < myGamesDetailList[0]._teamsInMatch.Count; i++)
			{
				GameData.GameTeams gameTeam = new GameData.GameTeams();
				gameTeam._homeTeam = myGamesDetailList[0]._teamsInMatch[i]._home;
				gameTeam._visitTeam = myGamesDetailList[0]._teamsInMatch[i]._visit;

				gameTeams.Add(gameTeam);
			}

			gameData._gameTeams = gameTeams;

			// Passing true puts GameManager into modify mode and makes GETGameDetails restore the
			// earlier selection once the details load.
			DisplayGameDetails(gameData, true);

        	}
    	}

		/// <summary>
		/// On response 0, maps each contestants entry to series question id, username and points,
		/// then passes the list to the view-game manager.
		/// </summary>
		private void ParseGameContestants(string jsonText)
		{
			SimpleJSON.JSONNode gameJSON = SimpleJSON.JSONNode.Parse(jsonText);

			if(gameJSON["response"].AsInt == 0)
			{
				List<ViewGameContestantData>viewGameContestantList = new List<ViewGameContestantData>();

				for(int i = 0 ; i < gameJSON["contestants"].AsArray.Count ; i++)
				{
					ViewGameContestantData viewGameContestant = new ViewGameContestantData();

					viewGameContestant._seriesQuestionId = gameJSON["contestants"][i]["seriesquestionid"].AsInt;
					viewGameContestant._username = gameJSON["contestants"][i]["username"];
					viewGameContestant._points = gameJSON["contestants"][i]["points"].AsInt;

					viewGameContestantList.Add(viewGameContestant);
				}

				_viewGameManager.DisplayContestants(viewGameContestantList);
			}
		}

		/// <summary>
		/// On response 0, maps each entry of the view array to one standings row and hands the list
		/// to the view-game manager.
		/// </summary>
		private void ParseGameStandingsByContestant(string jsonText)
		{
			SimpleJSON.JSONNode gameJSON = SimpleJSON.JSONNode.Parse(jsonText);

			if(gameJSON["response"].AsInt == 0)
			{
				List<GameContestantStandingsData> gameContestantStandingsList = new List<GameContestantStandingsData>();

				for(int i = 0 ; i < gameJSON["view"].AsArray.Count ; i++)
				{
					GameContestantStandingsData gameContestantStandings = new GameContestantStandingsData();

					gameContestantStandings._userId = gameJSON["view"][i]["userid"].AsInt;
					gameContestantStandings._seriesQuestionId = gameJSON["view"][i]["seriesquestionid"].AsInt;
					gameContestantStandings._question = gameJSON["view"][i]["question"];
					gameContestantStandings._points = gameJSON["view"][i]["points"].AsInt;
					gameContestantStandings._stats = gameJSON["view"][i]["stats"];
					gameContestantStandings._playerId = gameJSON["view"][i]["playerid"].AsInt;
					gameContestantStandings._optionName = gameJSON["view"][i]["optionname"];
					gameContestantStandings._teamShort = gameJSON["view"][i]["teamshort"];
					gameContestantStandings._questionId = gameJSON["view"][i]["questionid"].AsInt;

					gameContestantStandingsList.Add(gameContestantStandings);
				}

				_viewGameManager.DisplayGameStandings(gameContestantStandingsList);
			}
		}
        
   	 /// <summary>
   	 /// Reads the paging counters and each transacs entry. gameId stays a string while amount is
   	 /// read as an integer.
   	 /// </summary>
   	 private void ParseTransactions (string jsonText)
    	{
        	SimpleJSON.JSONNode transactionJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(transactionJSON["response"].AsInt == 0)
        	{
            		TransactionData transactionData = new TransactionData();
            
            		transactionData._rowsPerPage = transactionJSON["transactions"]["rowsperpage"].AsInt;
            		transactionData._currentPage = transactionJSON["transactions"]["currentpage"].AsInt;
            		transactionData._totalPages = transactionJSON["transactions"]["totalpages"].AsInt;
            
            		List<TransactionData.Transaction> transactions = new List<TransactionData.Transaction>();
            
            		for(int i = 0; i < transactionJSON["transactions"]["transacs"].AsArray.Count; i++)
            		{
                		TransactionData.Transaction transaction = new TransactionData.Transaction();
                
               			transaction._gameId = transactionJSON["transactions"]["transacs"][i]["gameId"];
                		transaction._date = transactionJSON["transactions"]["transacs"][i]["date"];
                		transaction._comment = transactionJSON["transactions"]["transacs"][i]["comment"];
                		transaction._type = transactionJSON["transactions"]["transacs"][i]["type"];
                		transaction._amount = transactionJSON["transactions"]["transacs"][i]["amount"].AsInt;
                
                		transactions.Add(transaction);
            		}
            
            		transactionData._transactions = transactions;
            
            		_transactionsHistoryManager.DisplayTransactions(transactionData);
        	}
    	}
        
	/// <summary>
	/// Reads the first element of the "response" array as the user's own row, with no response-code
	/// check, and shows it above the leaderboard.
	/// </summary>
	private void ParseUserLeaderboardInfo (string jsonText)
	{
		SimpleJSON.JSONNode userJSON = SimpleJSON.JSONNode.Parse(jsonText);

		LeaderboardPersonalData leaderboardPersonalData = new LeaderboardPersonalData();

		leaderboardPersonalData._username = userJSON["response"][0]["username"];
		leaderboardPersonalData._wins = userJSON["response"][0]["wins"].AsInt;
		leaderboardPersonalData._rankNumber = userJSON["response"][0]["rank"].AsInt;
		leaderboardPersonalData._earnings = userJSON["response"][0]["earning"].AsInt;

		_leaderboardManager.DisplayUserLeaderboardInfo (leaderboardPersonalData);
	}

   	 /// <summary>
   	 /// wins is kept as a string while rank and earning are read as integers.
   	 /// </summary>
   	 private void ParseLeaderboard (string jsonText)
    	{
        	SimpleJSON.JSONNode leaderboardJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(leaderboardJSON["response"].AsInt == 0)
        	{
            		List<LeaderboardData> leaderboards = new List<LeaderboardData>();            
            
            		for(int i = 0; i < leaderboardJSON["leaderboard"].AsArray.Count; i++)
            		{
                		LeaderboardData leaderboard = new LeaderboardData();
                
                		leaderboard._rankNumber = leaderboardJSON["leaderboard"][i]["rank"].AsInt;
                		leaderboard._username = leaderboardJSON["leaderboard"][i]["username"];
                		leaderboard._winsCount = leaderboardJSON["leaderboard"][i]["wins"];
                		leaderboard._earningsAmount = leaderboardJSON["leaderboard"][i]["earning"].AsInt;
                
                		leaderboards.Add(leaderboard);
            		}
            
            		_leaderboardManager.DisplayLeaderboard(leaderboards);
        	}
    	}
        
    	/// <summary>
    	/// Rebuilds _games with only the games that pass both lobby filters: entry fee and team.
    	/// The filtered list is then displayed.
    	/// </summary>
    	private void ParseGameList (string jsonText, GameLobbyManager.GameLobbyControls gameControls)
    	{
		string jsonTextParse = string.Empty;
        
        	if(_testMode)
        	{
            		jsonTextParse = _gameListingJSON.text;
        	}
        	else
        	{
            		jsonTextParse = jsonText;
        	}
        
        	SimpleJSON.JSONNode gameListingJSON = SimpleJSON.JSONNode.Parse(jsonTextParse);
        
        	if(gameListingJSON["response"].AsInt == 0)
        	{
            		_games = new List<GameData>();
            
            		for(int i = 0; i < gameListingJSON["games"].AsArray.Count; i++)
            		{
                		GameData gameDetail = new GameData();
                
                		gameDetail._seriesID = gameListingJSON["games"][i]["seriesid"].AsInt;
                		gameDetail._seriesStageID = gameListingJSON["games"][i]["seriesstageid"].AsInt;
                		gameDetail._seriesName = gameListingJSON["games"][i]["seriesname"];
                		gameDetail._seasonal = gameListingJSON["games"][i]["seasonal"];
                		gameDetail._sportName = gameListingJSON["games"][i]["sportname"];
                		gameDetail._typeName = gameListingJSON["games"][i]["typename"];
                		gameDetail._budget = gameListingJSON["games"][i]["budget"].AsInt;
                		gameDetail._startDate = gameListingJSON["games"][i]["fstartdate"];
                		gameDetail._endDate = gameListingJSON["games"][i]["fenddate"];
                		gameDetail._publishDate = gameListingJSON["games"][i]["fpublishdate"];
                		gameDetail._gameOfTheWeek = gameListingJSON["games"][i]["gameoftheweek"];
                		gameDetail._specialGame = gameListingJSON["games"][i]["specialgame"].AsBool;
                		gameDetail._imageSRC = gameListingJSON["games"][i]["imagesrc"];
                		gameDetail._gameTitle = gameListingJSON["games"][i]["gametitle"];
                		gameDetail._gameMode = gameListingJSON["games"][i]["gamemode"];
                		gameDetail._gameOrderTop = gameListingJSON["games"][i]["gameordertop"].AsInt;
                		gameDetail._logoSRC = gameListingJSON["games"][i]["logosrc"];
                		gameDetail._description = gameListingJSON["games"][i]["description"];
                		gameDetail._useNewInterface = gameListingJSON["games"][i]["usenewinterface"].AsBool;
                		gameDetail._fee = gameListingJSON["games"][i]["fee"].AsFloat;
                		gameDetail._players = gameListingJSON["games"][i]["players"].AsInt;
                		gameDetail._prize = gameListingJSON["games"][i]["prize"].AsFloat;
                		gameDetail._ID = gameListingJSON["games"][i]["id"].AsInt;
                		gameDetail._isGuaranteedGame = gameListingJSON["games"][i]["isguaranteedgame"].AsBool;
                		gameDetail._isMultipleEntry = gameListingJSON["games"][i]["ismultipleentry"].AsBool;
                		gameDetail._isQualifiers = gameListingJSON["games"][i]["isqualifiers"].AsBool;
                		gameDetail._is50payout = gameListingJSON["games"][i]["is50payout"].AsBool;
                
                		for(int j = 0; j < gameControls.entryFees.Count; j++)
                		{
                    			// The fee is compared as text, using float.ToString in the current
                    			// culture. A fee of 5 matches "5", while 5.5 may print as "5,5"
                    			// under a comma-decimal culture.
                    			if(gameDetail._fee.ToString() == gameControls.entryFees[j])
                    			{
                        			// For a fee match, every seriesId entry with the same series
                        			// id adds its home and visit pair to the game's teams, whether
                        			// or not the team filter later passes.
                        			for(int k = 0; k < gameListingJSON["seriesId"].AsArray.Count; k++)
                        			{
                            				if(gameDetail._seriesID == gameListingJSON["seriesId"][k]["seriesid"].AsInt)
                            				{
                                				string visitingTeamName = gameListingJSON["seriesId"][k]["visit"];
                                				string homeTeamName = gameListingJSON["seriesId"][k]["home"];

                                				GameData.GameTeams team = new GameData.GameTeams();
                                
                                				team._homeTeam = homeTeamName;
                                				team._visitTeam = visitingTeamName;

								if(!gameDetail._gameTeams.Contains(team))
								{
									gameDetail._gameTeams.Add(team);
								}
                                
                                				// The game joins _games when either team name equals
                                				// any entry in teamNames. The Contains check keeps
                                				// one copy when several teams or fees match.
                                				for(int l = 0; l < gameControls.teamNames.Count; l++)
                                				{
                                    					if(visitingTeamName.Equals(gameControls.teamNames[l]) || homeTeamName.Equals(gameControls.teamNames[l]))
                                    					{
                                        					if(!_games.Contains(gameDetail))
                                        					{
                                            						_games.Add(gameDetail);
                                        					}
                                    					}
                                				}
                            				}
                        			}
                    			}
                		}
            		}
            
            		_gameListManager.DisplayGameList(_games);
        	}
    	}
    
    	/// <summary>
    	/// On response 0, passes each question option and chose-list entry to GameManager as it is
    	/// read, and finishes with UpdateGameInfo using the teams of _currentGameData.
    	/// </summary>
    	private void ParseGameDetails (string jsonText)
    	{
        	SimpleJSON.JSONNode gameDetailJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	if(gameDetailJSON["response"].AsInt == 0)
        	{
            		GameDetail gameDetail = new GameDetail();
            
            		GameDetail.Content gameContent = new GameDetail.Content();
            
            		gameContent._username = gameDetailJSON["gamesDetail"]["Content"]["USERNAME"];
            		gameContent._poolID = gameDetailJSON["gamesDetail"]["Content"]["POOLID"].AsInt;
            		gameContent._poolName = gameDetailJSON["gamesDetail"]["Content"]["POOLNAME"];
            		gameContent._typeName = gameDetailJSON["gamesDetail"]["Content"]["TYPENAME"];
            		gameContent._sportName = gameDetailJSON["gamesDetail"]["Content"]["SPORTNAME"];
            		gameContent._seriesID = gameDetailJSON["gamesDetail"]["Content"]["SERIESID"].AsInt;
            		gameContent._formattedStartDate = gameDetailJSON["gamesDetail"]["Content"]["FORMAT_STARTDATE"];
            		gameContent._formattedEndDate = gameDetailJSON["gamesDetail"]["Content"]["FORMAT_ENDDATE"];
            		gameContent._countOptions = gameDetailJSON["gamesDetail"]["Content"]["COUNT_OPTIONS"].AsInt;
            		gameContent._entryFee = gameDetailJSON["gamesDetail"]["Content"]["ENTRY_FEE"].AsInt;
            		gameContent._budget = gameDetailJSON["gamesDetail"]["Content"]["BUDGET"].AsFloat;
            		gameContent._rentBudget = gameDetailJSON["gamesDetail"]["Content"]["RENTBUDGET"];
            		gameContent._playersCount = gameDetailJSON["gamesDetail"]["Content"]["NUMPLAYERS"].AsInt;
            		gameContent._poolGameGroupID = gameDetailJSON["gamesDetail"]["Content"]["POOLGAMEGROUPID"].AsInt;
            		gameContent._gameType = gameDetailJSON["gamesDetail"]["Content"]["GAMETYPE"];
            		gameContent._totalSelections = gameDetailJSON["gamesDetail"]["Content"]["TOTALSELECTIONS"].AsInt;
            		gameContent._useFreeBalance = gameDetailJSON["gamesDetail"]["Content"]["USEFREEBALANCE"].AsBool;
            		gameContent._seriesOptionID = gameDetailJSON["gamesDetail"]["Content"]["SERIESOPTION_ID"].AsInt;
            		gameContent._seriesStageID = gameDetailJSON["gamesDetail"]["Content"]["SERIESSTAGE_ID"].AsInt;
			// The prize is read from PRIZE_TEXT as an integer.
			gameContent._prize = gameDetailJSON["gamesDetail"]["Content"]["PRIZE_TEXT"].AsInt;
            
            		for (int i = 0; i < gameDetailJSON["gamesDetail"]["QuestionOptionList"].AsArray.Count; i++)
            		{
                		GameDetail.QuestionOptionList optionList = new GameDetail.QuestionOptionList();
                
                		optionList._questionName = gameDetailJSON["gamesDetail"]["QuestionOptionList"][i]["QUESTION_NAME"];
                		optionList._questionID = gameDetailJSON["gamesDetail"]["QuestionOptionList"][i]["QUESTIONID"].AsInt;
                		optionList._categoryID = gameDetailJSON["gamesDetail"]["QuestionOptionList"][i]["CATEGORYID"].AsInt;
                		optionList._count = gameDetailJSON["gamesDetail"]["QuestionOptionList"][i]["COUNT"].AsInt;
                
                		_gameManager.UpdateGameOptions(optionList);
                
                		// Only the option whose question name is "C" triggers a player list
                		// request while the details load.
                		if(optionList._questionName == "C")
                		{
                    			DisplayPlayerList(optionList);
                		}
            		}
            
            		for (int i = 0; i < gameDetailJSON["gamesDetail"]["ChoseList"].AsArray.Count; i++)
            		{
                		GameDetail.ChoseList choseList = new GameDetail.ChoseList();
                
                		choseList._option = gameDetailJSON["gamesDetail"]["ChoseList"][i]["OPTION"];
                		choseList._id = gameDetailJSON["gamesDetail"]["ChoseList"][i]["NUMBER"].AsInt;
                		choseList._questionID = gameDetailJSON["gamesDetail"]["ChoseList"][i]["QUESTIONID"].AsInt;
                		choseList._maxSelections = gameDetailJSON["gamesDetail"]["ChoseList"][i]["MAXSELECTIONS"].AsInt;
                
                		_gameManager.UpdateChoseListInfo(choseList);
            		}
            
			_gameManager.UpdateGameInfo(gameContent, _currentGameData._gameTeams);
        	}
    	}
    
    	/// <summary>
    	/// Empties the list in place, so anything holding the same list reference sees it empty.
    	/// </summary>
    	public void ClearGameList()
    	{
        	if(_games != null)
        	{
            		_games.Clear();
        	}
    	}
    
    	/// <summary>
    	/// On response 0, builds PlayerData from each entry's Player object, then hands the list to
    	/// GameManager.
    	/// </summary>
    	private void ParsePlayerList(string jsonText)
    	{
        	SimpleJSON.JSONNode playerListJSON = SimpleJSON.JSONNode.Parse(jsonText);
        
        	List<PlayerData> playerDataList = new List<PlayerData>();
        
        	if(playerListJSON["response"].AsInt == 0)
        	{
            		for (int i = 0; i < playerListJSON["playerlist"]["players"].AsArray.Count; i++)
            		{
                		PlayerData playerData = new PlayerData();
                
                		playerData._position = playerListJSON["playerlist"]["players"][i]["Player"]["POS"];
                		playerData._name = playerListJSON["playerlist"]["players"][i]["Player"]["NAME"];
                		playerData._ID = playerListJSON["playerlist"]["players"][i]["Player"]["PLAYERID"].AsInt;
                		playerData._shirtNumber = playerListJSON["playerlist"]["players"][i]["Player"]["SHIRTNUMBER"].AsInt;
                		playerData._seriesQuestionID = playerListJSON["playerlist"]["players"][i]["Player"]["SERIESQUESTIONID"].AsInt;
                		playerData._optionID = playerListJSON["playerlist"]["players"][i]["Player"]["OPTIONID"].AsInt;
                		playerData._maxSelections = playerListJSON["playerlist"]["players"][i]["Player"]["MAXSELECTIONS"].AsInt;
                		playerData._categoryID = playerListJSON["playerlist"]["players"][i]["Player"]["CATEGORYID"].AsInt;
                		playerData._teamName = playerListJSON["playerlist"]["players"][i]["Player"]["TEAM"];
                		playerData._game = playerListJSON["playerlist"]["players"][i]["Player"]["GAME"];
                		playerData._salary = playerListJSON["playerlist"]["players"][i]["Player"]["SALARY"];
                		playerData._salarySimple = playerListJSON["playerlist"]["players"][i]["Player"]["SALARYSIMPLE"].AsFloat;
                		playerData._imagesPath = playerListJSON["playerlist"]["players"][i]["Player"]["IMAGES_PATH"];
                
                		playerDataList.Add(playerData);
            		}
            
            		_gameManager.DisplayPlayers(playerDataList);
        	}
        
        	// The list is cleared after DisplayPlayers returns, so anything that kept this same
        	// list object will find it empty.
        	playerDataList.Clear();
    	}
    	#endregion
    	#endregion

	/// <summary>
	/// Marks the session as logged in without a login request, and does not touch
	/// _loggedInAccountData. Token-based requests therefore use whatever username and token are
	/// already stored. The no-op logout callback gives a later logout a target.
	/// </summary>
	public void LoginAuto()
	{
		_onLogOut = new EventCallBack (OnLogoutAccount);
		OnLogIn();
		_screenManager.GoToPage(0);
	}
    
    	#region Screen Manager Functions
    	/// <summary>
    	/// Sets the logged-in flag first, then swaps the marquee for the navigation panel and opens
    	/// page 0.
    	/// </summary>
    	public void OnLogIn()
    	{
		_isAlreadyLoggedIn = true;
        	_marquee.gameObject.SetActive(false);
        	_fantasyNavigationPanel.SetActive(true);
		_screenManager.GoToPage(0);
    	}

	/// <summary>
	/// Resets the validation prompt guard and the screen history before GoToMainLobby clears
	/// credentials and runs the logout callback.
	/// </summary>
	private void OnLogOut()
	{
		_hasDisplayedAlready = false;
		_mainMenuManager.ClearAccountDetails();
		_screenManager.ClearHistory ();
		GoToMainLobby (true);

	}
    
	/// <summary>
	/// After a successful normal signup, logs in with the registered credentials and a no-op logout
	/// callback. Otherwise it returns to page 1 with ShouldRecord switched off for that single
	/// navigation.
	/// </summary>
	public void OnSignUpSuccessful()
	{
		if (_isSignUpSuccessful) {
			LoginAccount (_successfullyRegisteredAccount, new EventCallBack (OnLogoutAccount), _onLogIn);
		} else {
			_screenManager.ShouldRecord = false;
			_screenManager.GoToPage(1);
			_screenManager.ShouldRecord = true;
		}
	}
    
    /// <summary>
    /// Every call refreshes and shows the marquee and hides navigation. With logOut true, the
    /// session fields are emptied before _onLogOut runs, so the callback sees the logged-out state.
    /// </summary>
    public void GoToMainLobby(bool logOut)
    {
		DisplayMarquee ();
        _marquee.gameObject.SetActive(true);
        _fantasyNavigationPanel.SetActive(false);
        
        if(logOut)
        {
			_isAlreadyLoggedIn = false;
			_loggedInAccountData._loggedInUsername = string.Empty;
			_loggedInAccountData._loggedInToken = string.Empty;
			_successfullyLoggedInAccount._username = string.Empty;
			_successfullyLoggedInAccount._password = string.Empty;
			_onLogOut();
            _responseHolder.DisplayLoginResponse("Logging out...");
        }
	}
    
    /// <summary>
    /// Opens page 0 with the logged-in layout when a session exists, and page 1 otherwise.
    /// </summary>
    public void CheckIfAlreadyLoggedIn()
    {
		if (_isAlreadyLoggedIn) {
			_marquee.gameObject.SetActive (false);
			_fantasyNavigationPanel.SetActive (true);
			_screenManager.GoToPage (0);
		} else {
			_screenManager.GoToPage (1);
		}
	}
    #endregion

	public void GoToLoginPage()
	{
		_screenManager.GoToPage (1);
	}
    
    /// <summary>
    /// Passed as a do-nothing logout callback by LoginAuto and OnSignUpSuccessful, so GoToMainLobby
    /// has a target to invoke.
    /// </summary>
    private void OnLogoutAccount()
    {

    }

	/// <summary>
	/// Each time the app regains focus during a session, account information is fetched again,
	/// keeping balances current after time spent in another app.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus) {
			if (_isAlreadyLoggedIn) {
				DisplayAccountInformation();
			}
		}
	}

    	#region Enums
	/// <summary>
	/// The value chosen in the Inspector selects which of the three base addresses Start uses.
	/// </summary>
	private enum API_Enum
	{
		TEST,
		AWS,
		LIVE
	}
    	#endregion
}
