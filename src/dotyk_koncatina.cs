using UnityEngine;

/// <summary>
/// Counts the contacts of a limb with moving bodies and remembers the body touching it.
/// </summary>
public class dotyk_koncatina : MonoBehaviour
{
    public int pocet_dotykov_pohyb;
    public Rigidbody rb_pohyb;
}
