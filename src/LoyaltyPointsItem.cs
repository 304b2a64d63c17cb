/*
 * One selectable redemption item. SetInfo overwrites the inspector values and fills the amount and
 * description labels, and the read-only properties let LoyaltyPointsManager read the selection and
 * its cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoyaltyPointsItem : MonoBehaviour
{
    [SerializeField] private Toggle _thisToggle = default;
    [SerializeField] private string _itemName = default;
    [SerializeField] private int _itemAmount = default;
    [SerializeField] private string _itemDescription = default;
    [SerializeField] private Text _itemAmountTxt = default;
    [SerializeField] private Text _itemDescriptionTxt = default;

    public Toggle ThisToggle { get => _thisToggle; }
    public string ItemName { get => _itemName; }
    public int ItemAmount { get => _itemAmount; }
    public string ItemDescription { get => _itemDescription; }

    public void SetInfo(string itemName, int itemAmount, string itemDescription)
    {
        // N0 adds group separators with no decimals, e.g. 12500 becomes 12,500 under comma
        // grouping; the name is stored but not displayed.
        _itemAmountTxt.text = itemAmount.ToString("N0");
        _itemDescriptionTxt.text = itemDescription;

        _itemName = itemName;
        _itemAmount = itemAmount;
        _itemDescription = itemDescription;
    }
}
