using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Seconds of play; a purchase reported later than 15 s is a new one, earlier a restore.
    /// </summary>
    public static float cas_hry;

    /// <summary>
    /// Non-consumable items of the store: no ads and the heroes 2 to 6.
    /// </summary>
    string[] produkty = { "no_ads", "hero02", "hero03", "hero04", "hero05", "hero06" };

    /// <summary>
    /// Static, so the store opened by the first instance serves every later scene.
    /// </summary>
    static StoreController obchod;

    void Start()
    {
        if (obchod == null)
        {
            UnityPurchasing.Initialize(this, produkty);
        }
    }

    void Update()
    {
        cas_hry = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Buys the item chosen in nakup_menu_skript.
    /// </summary>
    public static void BuyNonConsumable()
    {
        // Until the store is open nothing can be bought.
        if (obchod == null)
        {
            Debug.Log("BuyNonConsumable: store not initialized");
            return;
        }
        obchod.InitiatePurchase(nakup_menu_skript.nakupna_akcia);
    }

    public void OnInitialized(StoreController controller)
    {
        obchod = controller;
    }

    /// <summary>
    /// Only a purchase the store confirms unlocks the item; the game checks it with HasKey.
    /// </summary>
    public void ProcessPurchase(string productId)
    {
        PlayerPrefs.SetInt(productId, 1);
        PlayerPrefs.Save();
        nakup_menu_skript.ukaz_uspesny_nakup();
    }

    public void OnPurchaseFailed(string productId, string reason)
    {
        Debug.Log("Purchase of " + productId + " failed: " + reason);
    }
}
