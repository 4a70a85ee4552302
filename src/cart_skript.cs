using UnityEngine;

/// <summary>
/// Cart: the rider gets on and off it.
/// </summary>
public class cart_skript : MonoBehaviour
{
    /// <summary>
    /// A rider is on the vehicle.
    /// </summary>
    public bool obsadeny;
    /// <summary>
    /// A wheel joint broke.
    /// </summary>
    [HideInInspector] public bool bike_rozbity;

    /// <summary>
    /// Gets the rider off the vehicle.
    /// </summary>
    public void vysadni_z_biku()
    {
    }
}
