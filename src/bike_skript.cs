using UnityEngine;

/// <summary>
/// Bicycle: the rider gets on and off it.
/// </summary>
public class bike_skript : MonoBehaviour
{
    /// <summary>
    /// A rider is on the bike.
    /// </summary>
    public bool obsadeny;

    /// <summary>
    /// Gets the rider off the bike.
    /// </summary>
    public void vysadni_z_biku()
    {
    }
}
