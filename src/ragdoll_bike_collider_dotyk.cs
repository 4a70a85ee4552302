using UnityEngine;

/// <summary>
/// Counts the colliders touching a vehicle's mount zone; the rider cannot get on while any does.
/// </summary>
public class ragdoll_bike_collider_dotyk : MonoBehaviour
{
    public int pocet_dotykov;
}
