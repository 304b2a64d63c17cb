// Stand-in for the Soomla store plug-in (billing): it keeps the store's assets and answers
// unpaid: a market purchase starts and is cancelled. Only a test's own call (AnswerPaid, visible
// to the tests alone) makes a purchase go through, with a receipt in the purchase's extra fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Name, Description, ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public string ProductId;
        public double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;

        public VirtualCategory(string name, List<string> goodItemIds)
        {
            Name = name;
            GoodItemIds = goodItemIds;
        }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        /// <summary>
        /// Never raised in this stub, while the store raises it for purchases left awaiting
        /// approval.
        /// </summary>
        public static event Action<PurchasableVirtualItem, string> OnMarketPurchaseDeferred;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;

        internal static void Initialized() { OnSoomlaStoreInitialized?.Invoke(); }
        internal static void Started(PurchasableVirtualItem item) { OnMarketPurchaseStarted?.Invoke(item); }
        internal static void Cancelled(PurchasableVirtualItem item) { OnMarketPurchaseCancelled?.Invoke(item); }

        internal static void Purchased(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
        {
            OnMarketPurchase?.Invoke(item, payload, extra);
            OnItemPurchased?.Invoke(item, payload);
        }
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            // Raised at once, with no check or storing of the assets beyond keeping the reference.
            StoreEvents.Initialized();
        }
    }

    public static class StoreInventory
    {
        private static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
        private static int orders;

        /// <summary>Set only by a test's own call: purchases go through instead of being cancelled.</summary>
        internal static bool AnswerPaid;

        public static void BuyItem(string itemId, string payload)
        {
            // Only currency packs are looked up here, so a virtual good's id throws, though the
            // store also sells goods. Before Initialize the assets are null and every id throws.
            var pack = SoomlaStore.assets?.GetCurrencyPacks().FirstOrDefault(p => p.ItemId == itemId);
            if (pack == null) throw new ArgumentException("No virtual item with id " + itemId);
            StoreEvents.Started(pack);
            // Without AnswerPaid no billing flow opens: the purchase is started and then cancelled
            // straight away.
            if (!AnswerPaid)
            {
                Console.WriteLine("[store] purchase of " + itemId + " cancelled (not paid)");
                StoreEvents.Cancelled(pack);
                return;
            }
            // Balances live only in this dictionary for the run, not in the store's saved storage,
            // so they start at 0 each time.
            balances.TryGetValue(pack.CurrencyItemId, out var balance);
            balances[pack.CurrencyItemId] = balance + pack.CurrencyAmount;
            var extra = new Dictionary<string, string>
            {
                { "orderId", "TEST." + (++orders) },
                { "productId", ((PurchaseWithMarket)pack.PurchaseType).ProductId },
                { "purchaseToken", Guid.NewGuid().ToString("N") },
            };
            StoreEvents.Purchased(pack, payload, extra);
        }

        public static int GetItemBalance(string itemId)
        {
            return balances.TryGetValue(itemId, out var balance) ? balance : 0;
        }
    }

    /// <summary>Soomla's JSON object, here only made from a string dictionary and written out.</summary>
    public class JSONObject
    {
        private readonly Dictionary<string, string> _fields;

        private JSONObject(Dictionary<string, string> fields) { _fields = fields; }

        public static JSONObject Create(Dictionary<string, string> dic) { return new JSONObject(dic); }

        public override string ToString() { return System.Text.Json.JsonSerializer.Serialize(_fields); }
    }
}
