using UnityEngine;

/// <summary>
/// Marks the finish (goal) of a level.
/// </summary>
public class ciel_skript : MonoBehaviour
{
}
