using UnityEngine;

/// <summary>
/// In-app purchases.
/// </summary>
public class Purchaser : MonoBehaviour
{
    /// <summary>
    /// Seconds of play; a purchase reported later than 15 s is a new one, earlier a restore.
    /// </summary>
    public static float cas_hry;

    /// <summary>
    /// Buys the item chosen in nakup_menu_skript.
    /// </summary>
    public static void BuyNonConsumable()
    {
    }
}
