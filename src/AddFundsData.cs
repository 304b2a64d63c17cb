/// <summary>
/// Serializable data that holds a single integer amount and has no other members.
/// </summary>
[System.Serializable]
public class AddFundsData {
	public int _amount;
}
