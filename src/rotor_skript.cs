using UnityEngine;

/// <summary>
/// Rotor; starts disabled and is enabled by spustac_skript, which first makes its Rigidbody
/// non-kinematic. While enabled it keeps the body turning about z at a steady speed.
/// </summary>
public class rotor_skript : MonoBehaviour
{
    /// <summary>
    /// Turning speed in radians per second.
    /// </summary>
    float rychlost = 3;
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Set every physics step, so hits never slow the rotor down for long.
        rb.angularVelocity = new Vector3(0, 0, rychlost);
    }
}
