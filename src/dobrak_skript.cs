using UnityEngine;

/// <summary>
/// Marks a soft, harmless body: touching it does almost no damage to the character's limbs.
/// </summary>
public class dobrak_skript : MonoBehaviour
{
    /// <summary>
    /// When not 0, touching this body faster than this knocks the character down.
    /// </summary>
    public float odpadavacia_rychlost;
}
