/*
 * Runs the loyalty-points shop. Enabling the page asks APIManager for the account balance (only
 * when logged in) and the item list; the balance shown comes from UpdateInfo and the items from
 * DisplayLPItemsList. The user picks items by their toggles and opens the submission panel.
 * CheckItemsToRedeem then checks the login and contact fields before RedeemLP compares the cached
 * balance and sends the request. GoToPage switches between two sub-pages, and disabling the page
 * destroys the items and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DeadMosquito.AndroidGoodies;

public class LoyaltyPointsManager : UIFantasyPage
{
    [SerializeField] private Transform _itemsParent = default;
    [SerializeField] private GameObject _itemPrefab = default;
    [SerializeField] private Text _lpBalance = default;
    [SerializeField] private GameObject _page1 = default;
    [SerializeField] private GameObject _page2 = default;
    [SerializeField] private GameObject _submissionPanel = default;
    [SerializeField] private InputField _fullnameInputField = default;
    [SerializeField] private InputField _emailInputField = default;
    [SerializeField] private InputField _phonenumberInputField = default;
    [SerializeField] private InputField _ticketDateInputField = default;
    [SerializeField] private Transform _lpItemsParent = default;

    /// <summary>
    /// Last balance passed to UpdateInfo; RedeemLP compares costs against it, so it is 0 until
    /// UpdateInfo runs.
    /// </summary>
    private int _currentLPBalance = default;
    private bool _inPage2 = false;

    public bool InPage2 { get => _inPage2; }

    void OnEnable()
    {
        DisplayUpdatedInfo();
        APIManager.Singleton.DisplayLPItems();
    }

    void OnDisable()
    {
        RemoveAllItems();
        _submissionPanel.SetActive(false);
    }

    private void RemoveAllItems()
    {
        for (int i = 0; i < _itemsParent.childCount; i++)
        {
            Destroy(_itemsParent.GetChild(i).gameObject);
        }
    }

    public void DisplayLPItemsList(List<LoyaltyPointsItemInfo> lpItemsInfo)
    {
        foreach (LoyaltyPointsItemInfo info in lpItemsInfo)
        {
            GameObject item = Instantiate(_itemPrefab);
            // The item's ID is stored as its name, so RedeemLP later sends the ID.
            item.GetComponent<LoyaltyPointsItem>().SetInfo(info._itemID, info._amount, info._description);
            item.transform.parent = _itemsParent;
            item.SetActive(true);
        }
        _lpItemsParent.GetComponent<SizeFitter>().Refresh();
    }

    public void DisplayUpdatedInfo()
    {
        if (APIManager.Singleton.IsAlreadyLoggedIn)
            APIManager.Singleton.DisplayAccountInformation();
    }

    public void UpdateInfo(MyAccountInfo myacountInfo)
    {
        _currentLPBalance = myacountInfo._lpBalance;
        _lpBalance.text = "LP BALANCE: " + myacountInfo._lpBalance.ToString("N0");
    }

    private void RedeemLP(string itemName, int itemAmount, string fullName, string email, string phoneNumber, string date)
    {
        // A local check only: with a balance of 500, an 800-point item shows the
        // insufficient-balance prompt and nothing is sent, while a cost of 500 or less is sent.
        if (_currentLPBalance >= itemAmount)
        {
            APIManager.Singleton.RedeemLP(itemName, fullName, email, phoneNumber, date);
            APIManager.Singleton.ShowOrHideLoadingPage(true);
        }
        else if (_currentLPBalance < itemAmount)
        {
            APIManager.Singleton.ShowGlobalPrompt("Your balance is not sufficient!\nPlay more Contests and collect more Loyalty Points.\nThank you.", false);
        }
    }

    public void CheckItemsToRedeem()
    {
        if (!APIManager.Singleton.IsAlreadyLoggedIn)
        {
            APIManager.Singleton.ShowGlobalPrompt("You must be logged in to redeem. Thank you!", true);
            return;
        }
        for (int i = 0; i < _itemsParent.childCount; i++)
        {
            LoyaltyPointsItem item = _itemsParent.GetChild(i).GetComponent<LoyaltyPointsItem>();
            // Every switched-on item gets its own redeem attempt. Full name, email and phone are
            // required, and the ticket date is passed as it is, even when empty.
            if (item.ThisToggle.isOn)
            {
                if (!string.IsNullOrEmpty(_fullnameInputField.text) && !string.IsNullOrEmpty(_emailInputField.text) && !string.IsNullOrEmpty(_phonenumberInputField.text))
                    RedeemLP(item.ItemName, item.ItemAmount, _fullnameInputField.text, _emailInputField.text, _phonenumberInputField.text, _ticketDateInputField.text);
                else
                    AGUIMisc.ShowToast("Please provide complete information.", DeadMosquito.AndroidGoodies.AGUIMisc.ToastLength.Long);
            }
        }
    }

    public void GoToPage(int pageNumber)
    {
        // Only 1 selects the first page; any other number shows the second, and only going to page
        // 1 closes the submission panel.
        if (pageNumber == 1)
        {
            _page1.SetActive(true);
            _page2.SetActive(false);
            _inPage2 = false;
            _submissionPanel.SetActive(false);
        }
        else
        {
            _page1.SetActive(false);
            _page2.SetActive(true);
            _inPage2 = true;
        }
    }

    public void OpenSubmissionPanel()
    {
        _submissionPanel.SetActive(true);

        for (int i = 0; i < _itemsParent.childCount; i++)
        {
            LoyaltyPointsItem item = _itemsParent.GetChild(i).GetComponent<LoyaltyPointsItem>();
            if (item.ThisToggle.isOn)
            {
                // Case-sensitive match on the description. With several items on, the last one
                // decides whether the date field shows; with none on, the field keeps its previous
                // state.
                if (item.ItemDescription.Contains("Ticket"))
                    _ticketDateInputField.gameObject.SetActive(true);
                else
                    _ticketDateInputField.gameObject.SetActive(false);
            }
        }
    }
}
