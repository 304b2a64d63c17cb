using System.Collections.Generic;

/// <summary>
/// One page of the account's transactions, as APIManager reads it from the server.
/// </summary>
public class TransactionData
{
	public int _rowsPerPage;
	public int _currentPage;
	public int _totalPages;
	public List<Transaction> _transactions = new List<Transaction>();

	/// <summary>
	/// _type is "Debit" or "Credit".
	/// </summary>
	public class Transaction
	{
		public string _gameId;
		public string _date;
		public string _comment;
		public string _type;
		public int _amount;
	}
}
