/// <summary>
/// One redeemable loyalty item as received: ID, description and point cost.
/// </summary>
public class LoyaltyPointsItemInfo
{
    public string _itemID;
    public string _description;
    public int _amount;
}
