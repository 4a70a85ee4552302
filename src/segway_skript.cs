using UnityEngine;

/// <summary>
/// Segway: the rider gets on and off it as on the bike (bike_skript), plus it runs on one wheel,
/// "koleso02", and a broken wheel (bike_rozbity, set by napatie_segway) keeps the rider from
/// getting on again.
/// </summary>
public class segway_skript : bike_skript
{
    /// <summary>
    /// A wheel joint broke.
    /// </summary>
    [HideInInspector] public bool bike_rozbity;

    protected override string meno_vozidla()
    {
        return "segway";
    }

    protected override string[] kolesa()
    {
        return new string[] { "koleso02" };
    }

    protected override bool rozbity()
    {
        return bike_rozbity;
    }
}
