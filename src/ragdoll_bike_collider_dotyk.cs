using UnityEngine;

/// <summary>
/// Counts the colliders touching a vehicle's mount zone, as dotyk_kolo counts the wheel's; the
/// rider cannot get on while any does.
/// </summary>
public class ragdoll_bike_collider_dotyk : dotyk_kolo
{
}
