using UnityEngine;

/// <summary>
/// Rotor; starts disabled and is enabled by spustac_skript.
/// </summary>
public class rotor_skript : MonoBehaviour
{
}
