/*
 * Sets up the Soomla store and shows a blocker during market purchases. Start subscribes handlers
 * to StoreEvents, then initializes SoomlaStore with SoomlaIStoreAssets, which lists one virtual
 * currency and five currency packs bought through the market. The blocker appears when a market
 * purchase starts and is hidden when the purchase completes, is cancelled or deferred, or when an
 * item is purchased. A completed market purchase forwards its extra dictionary as JSON to
 * APIManager.ApplyPurchase.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class InAppStore : MonoBehaviour {

	private string onMarketPurchaseStr = string.Empty;

	/// <summary>
	/// Set by the store-initialized event. When it is already true, Start skips subscribing and
	/// initializing.
	/// </summary>
	private bool _initialized;

	[SerializeField]
	private Text _text;

	[SerializeField]
	private GameObject _blocker;

	private void Start () {
		if (_initialized) 
			return;

		// The handlers are attached before SoomlaStore.Initialize so that events raised by
		// initialization and later purchases reach them.
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnMarketPurchaseDeferred += onMarketPurchaseDeferred;
		StoreEvents.OnItemPurchased += onItemPurchased;

		SoomlaStore.Initialize(new SoomlaIStoreAssets());	
	}

	private void onMarketPurchaseStarted (PurchasableVirtualItem pvi) {
		_blocker.SetActive (true);
	}

	public void onMarketPurchaseDeferred (PurchasableVirtualItem pvi, string deferredMessage){
		_blocker.SetActive (false);
	}

	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi) {
		_blocker.SetActive (false);
	}

	public void onSoomlaStoreInitialized () {
		_initialized = true;
	}

	public void onMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		foreach (KeyValuePair<string, string> kvp in extra) {
		}

		// The extra dictionary is turned into a JSON object and sent as a string to ApplyPurchase;
		// the blocker is hidden only after that call returns.
		JSONObject json = JSONObject.Create (extra);

		 APIManager.Singleton.ApplyPurchase (json.ToString ());	
		_blocker.SetActive (false);
	}	

	public void onItemPurchased (PurchasableVirtualItem pvi, string payload) {
		_blocker.SetActive (false);
	}
	
	public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		
	}
	
	public void onUnexpectedStoreError (int errorCode) {
		
	}

	public void BuyItem (string itemId) {
		StoreInventory.BuyItem (itemId, "samplePayload");
	}

	public void GetItemBalance () {
		StoreInventory.GetItemBalance (SoomlaIStoreAssets.QUAVITIA_FANTASY_CURRENCY_ITEM_ID);
	}

	public void TakeItem () {
	}
}


public class SoomlaIStoreAssets : Soomla.Store.IStoreAssets {

	public const string QUAVITIA_FANTASY_CURRENCY_ITEM_ID = "currency_fantasy_pesos";
	/// <summary>
	/// Each product ID equals both the market product ID and the item ID given to the matching pack
	/// below, which is the ID BuyItem expects.
	/// </summary>
	public const string FANTASY_PESOS_5000_PRODUCT_ID = "fantasy_pesos_5000";
	public const string FANTASY_PESOS_12500_PRODUCT_ID = "fantasy_pesos_12500";
	public const string FANTASY_PESOS_40000_PRODUCT_ID = "fantasy_pesos_40000";
	public const string FANTASY_PESOS_70000_PRODUCT_ID = "fantasy_pesos_70000";
	public const string FANTASY_PESOS_150000_PRODUCT_ID = "fantasy_pesos_150000";

	/// <summary>
	/// The item ID here must equal QUAVITIA_FANTASY_CURRENCY_ITEM_ID, because every pack names its
	/// currency by this string.
	/// </summary>
	public static VirtualCurrency QUAVITIA_FANTASY_CURRENCY = new VirtualCurrency(
		"Fantasy Pesos",
		"",
		"currency_fantasy_pesos"
	);

	/// <summary>
	/// Each market purchase pairs a product ID with a price; the prices match the peso amounts in
	/// the pack descriptions: 50, 100, 300, 500 and 1,000.
	/// </summary>
	public static PurchaseWithMarket PurchaseWithMarket_5000 = new PurchaseWithMarket(
		"fantasy_pesos_5000", 50.00
	);

	public static PurchaseWithMarket PurchaseWithMarket_12500 = new PurchaseWithMarket(
		"fantasy_pesos_12500", 100.00
	);

	public static PurchaseWithMarket PurchaseWithMarket_40000 = new PurchaseWithMarket(
		"fantasy_pesos_40000", 300.00
	);

	public static PurchaseWithMarket PurchaseWithMarket_70000 = new PurchaseWithMarket(
		"fantasy_pesos_70000", 500.00
	);

	public static PurchaseWithMarket PurchaseWithMarket_150000 = new PurchaseWithMarket(
		"fantasy_pesos_150000", 1000.00
	);


	/// <summary>
	/// The arguments are name, description, item ID, amount of currency granted, the currency's
	/// item ID and the purchase type, so buying this pack grants 5000 units of the currency above.
	/// </summary>
	public static VirtualCurrencyPack FANTASY_PESOS_5K = new VirtualCurrencyPack(
		"5,000 Fantasy Points",
		"5,000 Fantasy Points for only ₱50!",
		"fantasy_pesos_5000",
		 5000,
		 "currency_fantasy_pesos",
		 PurchaseWithMarket_5000
		
	);

	public static VirtualCurrencyPack FANTASY_PESOS_12_5K = new VirtualCurrencyPack(
		"12,500 Fantasy Points",
		"12,500 Fantasy Points for only ₱100!",
		"fantasy_pesos_12500",
		12500,
		"currency_fantasy_pesos",
		PurchaseWithMarket_12500
	);

	public static VirtualCurrencyPack FANTASY_PESOS_40K = new VirtualCurrencyPack(
		"40,000 Fantasy Points",
		"40,000 Fantasy Points for only ₱300!",
		"fantasy_pesos_40000",
		40000,
		"currency_fantasy_pesos",
		PurchaseWithMarket_40000

	);

	public static VirtualCurrencyPack FANTASY_PESOS_70K = new VirtualCurrencyPack(
		"70,000 Fantasy Points",
		"70,000 Fantasy Points for only ₱500!",
		"fantasy_pesos_70000",
		70000,
		"currency_fantasy_pesos",
		PurchaseWithMarket_70000

	);

	public static VirtualCurrencyPack FANTASY_PESOS_150K = new VirtualCurrencyPack(
		"150,000 Fantasy Points",
		"150,000 Fantasy Points for only ₱1,000!",
		"fantasy_pesos_150000",
		150000,
		"currency_fantasy_pesos",
		PurchaseWithMarket_150000

	);

	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>(new[]{""})
	);

	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{QUAVITIA_FANTASY_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[0];
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		// Packs are listed from smallest to largest, and this array is what the store registers as
		// purchasable.
		return new VirtualCurrencyPack[]{FANTASY_PESOS_5K, 
			FANTASY_PESOS_12_5K, 
			FANTASY_PESOS_40K, 
			FANTASY_PESOS_70K, 
			FANTASY_PESOS_150K
		};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}
}
