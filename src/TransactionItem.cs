using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the history list; the id is the row number on the page, not a server identifier.
/// </summary>
public class TransactionItem : MonoBehaviour
{
	/// <summary>
	/// The transaction ID.
	/// </summary>
	[SerializeField]
	private Text _id = null;

	/// <summary>
	/// The transaction date.
	/// </summary>
	[SerializeField]
	private Text _date = null;

	/// <summary>
	/// The transaction description.
	/// </summary>
	[SerializeField]
	private Text _transaction = null;

	/// <summary>
	/// The debit.
	/// </summary>
	[SerializeField]
	private Text _debit = null;

	/// <summary>
	/// The credit.
	/// </summary>
	[SerializeField]
	private Text _credit = null;

	/// <summary>
	/// Sets the transaction info.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="transactionData">Transaction data.</param>
	public void SetTransactionInfo(int id, TransactionData.Transaction transactionData)
	{
		_id.text = id.ToString();
		_date.text = transactionData._date;
		_transaction.text = transactionData._comment;

		// The type must match "Debit" or "Credit" exactly, with the same case; any other value
		// leaves both amount texts as the prefab set them.
		if (transactionData._type == "Debit") 
		{
			// N0 adds group separators and no decimals, for example 12500 shows as 12,500 in an
			// English culture.
			_debit.text = transactionData._amount.ToString ("N0");
			_credit.text = string.Empty;
		}
		else if (transactionData._type == "Credit")
		{
			_credit.text = transactionData._amount.ToString ("N0");
			_debit.text = string.Empty;
		}
	}
}
