// Stand-in for Simple IAP System: the local purchase data (funds and items bought) kept as a JSON string in
// PlayerPrefs "data", the purchase manager with its billing (which answers unpaid), and the shop.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace SIS
{
    public class DBManager : MonoBehaviour
    {
        const string Key = "data";
        class Data
        {
            public Dictionary<string, int> funds { get; set; } = new Dictionary<string, int>();
            public List<string> purchased { get; set; } = new List<string>();
        }

        static Data data;
        static DBManager instance;

        static DBManager() { Engine.Resetting += () => { data = null; instance = null; }; }

        void Awake()
        {
            if (instance) { Destroy(gameObject); return; }
            instance = this;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        public static DBManager GetInstance() => instance;

        /// <summary>Reads the data again from PlayerPrefs "data" (after another script has set it).</summary>
        public void Init() => Load();

        static void Load()
        {
            string json = PlayerPrefs.GetString(Key, "");
            data = json.Length > 0 ? JsonSerializer.Deserialize<Data>(json) : new Data();
        }

        static Data Stored { get { if (data == null) Load(); return data; } }
        static void Save() => PlayerPrefs.SetString(Key, JsonSerializer.Serialize(data));

        public static int GetFunds(string currency) => Stored.funds.TryGetValue(currency, out int v) ? v : 0;
        public static void SetFunds(string currency, int value) { Stored.funds[currency] = value; Save(); }
        public static void IncreaseFunds(string currency, int value) => SetFunds(currency, GetFunds(currency) + value);
        public static bool isPurchased(string id) => Stored.purchased.Contains(id);
        public static void SetToPurchased(string id) { if (!Stored.purchased.Contains(id)) { data.purchased.Add(id); Save(); } }
    }

    /// <summary>The store's billing: it always answers unpaid; only a test may set it to paid.</summary>
    internal static class Billing
    {
        internal static bool Paid;
        static Billing() { Engine.Resetting += () => Paid = false; }
    }

    [Serializable]
    public class IAPObject
    {
        public string id;
        public ProductType type;
    }

    public class IAPManager : MonoBehaviour
    {
        public static bool isDebug;
        public static event Action<string> purchaseSucceededEvent, purchaseFailedEvent, inventoryRequestFailedEvent;
        public List<IAPObject> products = new List<IAPObject>();

        static IAPManager instance;

        static IAPManager()
        {
            Engine.Resetting += () => { instance = null; isDebug = false; purchaseSucceededEvent = purchaseFailedEvent = inventoryRequestFailedEvent = null; };
        }

        void Awake()
        {
            if (instance) { Destroy(gameObject); return; }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public static IAPObject GetIAPObject(string id) => instance ? instance.products.Find(p => p.id == id) : null;

        /// <summary>Asks billing for the product: the purchase succeeds when it is paid, else it fails.</summary>
        public static void PurchaseProduct(string productId)
        {
            if (Billing.Paid) purchaseSucceededEvent?.Invoke(productId);
            else purchaseFailedEvent?.Invoke("Purchase failed: the payment was not made.");
        }
    }

    /// <summary>A product in the shop, with its buy button.</summary>
    public class IAPItem : MonoBehaviour
    {
        public string productId;
        public bool purchased;

        public void Purchase() => IAPManager.PurchaseProduct(productId);
        public void Purchased(bool state) => purchased = state;
    }

    public class ShopManager : MonoBehaviour
    {
        public static event Action<string> itemSelectedEvent, itemDeselectedEvent;
        static ShopManager instance;

        /// <summary>The message that the shop shows last.</summary>
        public static string Message { get; private set; }

        static ShopManager() { Engine.Resetting += () => { instance = null; Message = null; itemSelectedEvent = itemDeselectedEvent = null; }; }

        void Awake() { instance = this; }

        public static ShopManager GetInstance() => instance;
        public static IAPItem GetIAPItem(string id) => Array.Find(FindObjectsOfType<IAPItem>(), i => i.productId == id);
        public static void ShowMessage(string text) => Message = text;
    }
}
