using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages the user's contest entries through APIManager and rebuilds the rows each time
/// DisplayMyGames is called back with a page of data.
/// </summary>
public class MyGamesManager : UIFantasyPage
{
	/// <summary>
	/// The row prefab.
	/// </summary>
	[SerializeField]
	private MyGamesItem _myGamesPrefab = null;

	/// <summary>
	/// The parent of the rows.
	/// </summary>
	[SerializeField]
	private RectTransform _parent = null;

	/// <summary>
	/// The page number.
	/// </summary>
	[SerializeField]
	private Text _pageNumber = null;

	/// <summary>
	/// The size fitter.
	/// </summary>
	[SerializeField]
	private SizeFitter _sizeFitter = null;

	private int _totalPages;

	private int _currentPage;

	private void OnEnable()
	{
		APIManager.Singleton.DisplayMyGames (1);
	}

	private void OnDisable()
	{
		ClearMyGames ();
	}

	/// <summary>
	/// Paging state is taken from the response, as in TransactionHistoryManager.
	/// </summary>
	public void DisplayMyGames(MyGamesData myGamesData)
	{
		_totalPages = myGamesData._totalPages;
		_currentPage = myGamesData._currentPage;

		ClearMyGames ();

		for (int i = 0; i < myGamesData._games.Count; i ++)
		{
			var game = Instantiate (_myGamesPrefab);

			//Alternate colors of the row items.
			if (i % 2 == 0) 
				game.GetComponent<Image> ().color = new Color (0.24f, 0.24f, 0.24f);
			else
				game.GetComponent<Image> ().color = new Color (0f, 0f, 0f);

			game.SetGameInfo (myGamesData._games[i]);
			game.transform.SetParent (_parent);
			game.gameObject.SetActive (true);
		}

		_pageNumber.text = "Page " + _currentPage + " of " + _totalPages;

		_sizeFitter.Refresh();
	}

	public void GoToNextPage()
	{
		if (_currentPage < _totalPages)
		{
			_currentPage ++;
			APIManager.Singleton.DisplayMyGames (_currentPage);
		}
	}

	public void GoToPreviousPage()
	{
		if (_currentPage > 1)
		{
			_currentPage --;
			APIManager.Singleton.DisplayMyGames (_currentPage);
		}
	}

	private void ClearMyGames()
	{
		for (int i = 0; i < _parent.childCount; i++)
		{
			Destroy (_parent.GetChild (i).gameObject);
		}
	}
}
