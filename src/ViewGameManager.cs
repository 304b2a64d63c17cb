using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Two-page view: page 1 lists contestants, page 2 shows the standings of one contestant picked
/// from that list.
/// </summary>
public class ViewGameManager : UIFantasyPage
{
	/// <summary>
	/// The contestant prefab.
	/// </summary>
	[SerializeField]
	private ViewGameContestant _contestantPrefab = null;

	/// <summary>
	/// The game standings prefab.
	/// </summary>
	[SerializeField]
	private GameContestantStanding _gameStandingsPrefab = null;

	/// <summary>
	/// The contestant parent object.
	/// </summary>
	[SerializeField]
	private Transform _contestantListParent = null;

	/// <summary>
	/// The game standings parent.
	/// </summary>
	[SerializeField]
	private Transform _gameStandingsListParent = null;

	/// <summary>
	/// The page1.
	/// </summary>
	[SerializeField]
	private GameObject _page1 = null;

	/// <summary>
	/// The page2.
	/// </summary>
	[SerializeField]
	private GameObject _page2 = null;

	/// <summary>
	/// The username for the contestant in which you want to view the standings.
	/// </summary>
	[SerializeField]
	private Text _gameStandingsUsername = null;
	/// <summary>
	/// Held from the tap until the standings response arrives, because that response carries no
	/// name or total.
	/// </summary>
	private string _currentStandingsUsername;

	/// <summary>
	/// The total sore for the contestant in which you want to view the standings.
	/// </summary>
	[SerializeField]
	private Text _gameStandingsTotalScore = null;
	private int _currentStandingsTotalScore;

	/// <summary>
	/// Determines whether this contestant's current listing is initialized.
	/// </summary>
	private bool _contestantListingInitialized;

	/// <summary>
	/// Determines whether this contestants game standings listing is initailized.
	/// </summary>
	private bool _gameStandingsListingIntialized;

	/// <summary>
	/// Determines whether or not we're currently in this page.
	/// </summary>
	private bool _inPage2;
	/// <summary>
	/// Read by other code to decide whether a back action should return to page 1.
	/// </summary>
	public bool InPage2
	{
		get { return _inPage2; }
	}

	/// <summary>
	/// Both lists are dropped on exit, so reopening builds them again from fresh data.
	/// </summary>
	private void OnDisable()
	{
		//Destroy all of these objects whenever we exit.
		DestroyAllContestants ();
		DestroyGameStandings ();
	}

	/// <summary>
	/// Displays the contestants.
	/// </summary>
	/// <param name="contestantsData">Contestants data.</param>
	public void DisplayContestants(List<ViewGameContestantData> contestantsData)
	{
		//We still have information from the previously viewed contestants' data, don't create any duplicates.
		if (_contestantListingInitialized)
			return;

		//Ensure that we are in Page 1.
		GoToPage (1);

		// The first contestant listed is shown at position 1; the list order is the ranking.
		for (int i = 0; i < contestantsData.Count; i ++)
		{
			// Rows alternate dark grey and black by index.
			var contestant = Instantiate	(_contestantPrefab);
			
			//Alternate colors of the row items.
			if (i % 2 == 0) 
				contestant.GetComponent<Image> ().color = new Color (0.24f, 0.24f, 0.24f);
			else
				contestant.GetComponent<Image> ().color = new Color (0f, 0f, 0f);

			//Set the particular user's information.
			contestant.SetContestantInfo(i + 1, contestantsData[i]);
			contestant.transform.SetParent	(_contestantListParent);
			contestant.gameObject.SetActive	(true);
		}

		//Mark this as intialized, so that we won't add anything from this function again.
		_contestantListingInitialized = true;
	}

	/// <summary>
	/// Gets the standings by contestant info.
	/// </summary>
	/// <param name="viewGameContestantData">View game contestant data.</param>
	public void GetStandingsByContestantInfo(ViewGameContestantData viewGameContestantData)
	{
		// A second tap before the first response arrives overwrites these, so page 2 shows the
		// last tapped name.
		_currentStandingsUsername = viewGameContestantData._username;
		_currentStandingsTotalScore = viewGameContestantData._points;

		//Use the username information to get the contestant's standings.
		APIManager.Singleton.GetGameStandingsByContestant (viewGameContestantData._username);
	}

	/// <summary>
	/// Displaies the game standings.
	/// </summary>
	/// <param name="gameContestantStandingsData">Game contestant standings data.</param>
	public void DisplayGameStandings(List<GameContestantStandingsData> gameContestantStandingsData)
	{
		//Don't create any duplicates.
		if (_gameStandingsListingIntialized)
			return;

		//Ensure that we are in Page 2.
		GoToPage (2);

		//List the down name and total score.
		_gameStandingsUsername.text = _currentStandingsUsername;
		// The total comes from the contestant list, not from summing the standings rows.
		_gameStandingsTotalScore.text = _currentStandingsTotalScore.ToString();

		// An empty list still opens page 2, showing only the name and total.
		for (int i = 0; i < gameContestantStandingsData.Count; i ++)
		{
			var standing = Instantiate (_gameStandingsPrefab);

			//Alternate colors of the row items.
			if (i % 2 == 0) 
				standing.GetComponent<Image> ().color = new Color (0.24f, 0.24f, 0.24f);
			else
				standing.GetComponent<Image> ().color = new Color (0f, 0f, 0f);

			standing.SetStandingsInfo (gameContestantStandingsData[i]);
			standing.transform.SetParent (_gameStandingsListParent);
			standing.gameObject.SetActive (true);
		}

		//Mark this as intialized, so that we won't add anything from this function again.
		_gameStandingsListingIntialized = true;
	}

	/// <summary>
	/// Goes to page. Used to handle the transition from the Standings featuring the Current Players, to the Game Standings involving a specific player.
	/// </summary>
	/// <param name="pageNumber">Page number.</param>
	public void GoToPage(int pageNumber)
	{
		// Any number other than 1 or 2 changes nothing.
		if (pageNumber == 1)
		{
			//This is used to determine whether we can go back to the previous page or not.
			_inPage2 = false;

			//Ensure that the previous page (Page 1) is now showing.
			_page1.SetActive (true);
			// Clearing here lets the next contestant's standings be built; the initialized flag
			// would otherwise block them.
			_page2.SetActive (false);

			//We'll want to destroy all of the data from Page 2 once we back out from it.
			DestroyGameStandings ();
		}
		else if (pageNumber == 2)
		{
			//This is used to determine whether we can go back to the previous page or not.
			_inPage2 = true;
			
			//Ensure that the next page (Page 2) is now showing.
			_page1.SetActive (false);
			_page2.SetActive (true);
		}
	}

	/// <summary>
	/// Destroys the contestants' game standings.
	/// </summary>
	private void DestroyAllContestants()
	{
		//Don't destroy if we haven't initialized anything yet.
		if (!_contestantListingInitialized)
			return;

		// Deferred Destroy keeps childCount unchanged during the loop, so indexing by i reaches
		// every child.
		for (int i = 0; i < _contestantListParent.childCount; i++)
		{
			var read = _contestantListParent.GetChild(i).gameObject;
			
			if (read != null)
			{
				Destroy (read);
			}
		}

		// Reset so the next DisplayContestants call builds the list again.
		_contestantListingInitialized = false;
	}

	/// <summary>
	/// Destroys the game standings.
	/// </summary>
	private void DestroyGameStandings()
	{
		//Don't destroy if we haven't initialized anything yet.
		if (!_gameStandingsListingIntialized)
			return;

		for (int i = 0; i < _gameStandingsListParent.childCount; i++)
		{
			var read = _gameStandingsListParent.GetChild(i).gameObject;
			
			if (read != null)
			{
				Destroy (read);
			}
		}

		_gameStandingsListingIntialized = false;
	}
}
