using UnityEngine;

/// <summary>
/// Cart: the rider gets on and off it as on the bike (bike_skript), plus a broken wheel
/// (bike_rozbity, set by napatie_cart) keeps the rider from getting on again.
/// </summary>
public class cart_skript : bike_skript
{
    /// <summary>
    /// A wheel joint broke.
    /// </summary>
    [HideInInspector] public bool bike_rozbity;

    protected override string meno_vozidla()
    {
        return "cart";
    }

    protected override bool rozbity()
    {
        return bike_rozbity;
    }
}
