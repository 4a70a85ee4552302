using UnityEngine;

/// <summary>
/// One piece of the character's intestines.
/// </summary>
public class crevo_skript : MonoBehaviour
{
    /// <summary>
    /// The piece is outside the body (detached).
    /// </summary>
    public bool mimo_tela;
    /// <summary>
    /// The limb the piece hangs from.
    /// </summary>
    public Rigidbody pripojene_body;
}
