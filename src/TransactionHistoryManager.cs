using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages transaction history through APIManager and rebuilds the row list each time
/// DisplayTransactions is called back with a page of data.
/// </summary>
public class TransactionHistoryManager : UIFantasyPage
{
	/// <summary>
	/// The transaction prefab.
	/// </summary>
	[SerializeField]
	private TransactionItem _transactionPrefab = null;

	/// <summary>
	/// The parent of the transaction list.
	/// </summary>
	[SerializeField]
	private RectTransform _parent = null;

	/// <summary>
	/// The total number of pages.
	/// </summary>
	private int _totalPages;

	/// <summary>
	/// The current page.
	/// </summary>
	private int _currentPage;

	/// <summary>
	/// The page number.
	/// </summary>
	[SerializeField]
	private Text _pageNumber = null;

	/// <summary>
	/// The go to first page button.
	/// </summary>
	[SerializeField]
	private Button _goToFirstPage = null;

	/// <summary>
	/// The previo page button.
	/// </summary>
	[SerializeField]
	private Button _previousPage = null;

	/// <summary>
	/// The next page button.
	/// </summary>
	[SerializeField]
	private Button _nextPage = null;

	/// <summary>
	/// The go to last page button.
	/// </summary>
	[SerializeField]
	private Button _goToLastPage = null;

	/// <summary>
	/// The size fitter.
	/// </summary>
	[SerializeField]
	private SizeFitter _sizeFitter = null;

	/// <summary>
	/// The loading page stays up until the request has answered, whatever the outcome.
	/// </summary>
	private void OnEnable()
	{
		//Show the loading text, initially.
		APIManager.Singleton.ShowOrHideLoadingPage (true);

		//Go to the first page.
		GoToFirstPage ();
	}

	private void OnDisable()
	{
		//Clear the transaction history.
		ClearTransactions ();

		//Hide the loading text on disable.
		APIManager.Singleton.ShowOrHideLoadingPage (false);
	}

	/// <summary>
	/// Displays the transactions.
	/// </summary>
	/// <param name="transactionData">Transaction data.</param>
	public void DisplayTransactions(TransactionData transactionData)
	{
		// Paging state is taken from the response rather than from the request, so the buttons
		// follow what the server actually returned.
		_totalPages = transactionData._totalPages;
		_currentPage = transactionData._currentPage;

		// Old rows are cleared before new ones are added; without this, each page would append to
		// the previous one.
		ClearTransactions ();

		for (int i = 0; i < transactionData._transactions.Count; i ++)
		{
			// Rows are numbered from 1 within the page, not across pages, so every page starts its
			// numbering at 1.
			var transaction = Instantiate (_transactionPrefab);
			
			//Alternate colors of the row items.
			if (i % 2 == 0) 
				transaction.GetComponent<Image> ().color = new Color (0.24f, 0.24f, 0.24f);
			else
				transaction.GetComponent<Image> ().color = new Color (0f, 0f, 0f);

			//Set the particular transaction record.
			transaction.SetTransactionInfo(i + 1, transactionData._transactions[i]);
			// Parenting happens after the info is set; the prefab copy is activated last so it
			// only appears once filled in.
			transaction.transform.SetParent (_parent);
			transaction.gameObject.SetActive (true);
		}

		//Update the page number.
		UpdatePageNumber (_currentPage);

		//Refresh the ScrollRect.
		_sizeFitter.Refresh();

		//Hide the loading text.
		APIManager.Singleton.ShowOrHideLoadingPage (false);
	}

	/// <summary>
	/// Goes to the first page of the transactions.
	/// </summary>
	public void GoToFirstPage()
	{
		// Page 1 is the lowest page, as on the other paths.
		APIManager.Singleton.DisplayTransactions (1);
		_previousPage.interactable = false;
		_goToFirstPage.interactable = false;

		// Forward buttons are re-enabled only when both are off, which assumes they are always
		// toggled as a pair.
		if (!_nextPage.IsInteractable () && !_goToLastPage.IsInteractable ())
		{
			_nextPage.interactable = true;
			_goToLastPage.interactable = true;
		}
	}

	/// <summary>
	/// Goes to the next page of transactions.
	/// </summary>
	public void GoToNextPage()
	{
		// _currentPage is advanced before the response arrives, so a second quick tap requests the
		// page after that.
		if (_currentPage < _totalPages)
		{
			_currentPage ++;
			APIManager.Singleton.DisplayTransactions (_currentPage);

			if (_currentPage == _totalPages)
			{
				_nextPage.interactable = false;
				_goToLastPage.interactable = false;
			}

			if (!_previousPage.IsInteractable () && !_goToFirstPage.IsInteractable ())
			{
				_previousPage.interactable = true;
				_goToFirstPage.interactable = true;
			}
		}
	}

	/// <summary>
	/// Goes to the previous page of the transactions.
	/// </summary>
	public void GoToPreviousPage()
	{
		// Page 1 is the lowest page here; at 1 nothing is requested.
		if (_currentPage > 1)
		{
			_currentPage --;
			APIManager.Singleton.DisplayTransactions (_currentPage);

			if (_currentPage == 1)
			{
				_previousPage.interactable = false;
				_goToFirstPage.interactable = false;
			}

			if (!_nextPage.IsInteractable () && !_goToLastPage.IsInteractable ())
			{
				_nextPage.interactable = true;
				_goToLastPage.interactable = true;
			}
		}
	}

	/// <summary>
	/// Goes to the last page of the transactions.
	/// </summary>
	public void GoToLastPage()
	{
		// With _totalPages still 0 before the first response, this requests page 0.
		APIManager.Singleton.DisplayTransactions (_totalPages);
		_nextPage.interactable = false;
		_goToLastPage.interactable = false;

		if (!_previousPage.IsInteractable () && !_goToFirstPage.IsInteractable ())
		{
			_previousPage.interactable = true;
			_goToFirstPage.interactable = true;
		}
	}

	/// <summary>
	/// Updates the page number.
	/// </summary>
	/// <param name="pageNumber">Page number.</param>
	private void UpdatePageNumber(int pageNumber)
	{
		// Example: page 3 of 10 shows "3 of 10".
		_pageNumber.text = pageNumber + " of " + _totalPages;
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount stays steady while the loop runs
	/// and every child is reached.
	/// </summary>
	private void ClearTransactions()
	{
		for (int i = 0; i < _parent.childCount; i++)
		{
			if (_parent.GetChild (i) != null)
			{
				Destroy (_parent.GetChild (i).gameObject);
			}
		}
	}
}
