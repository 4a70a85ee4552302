using UnityEngine;

/// <summary>
/// Counts the contacts of a wheel; more than 0 means it is on the ground.
/// </summary>
public class dotyk_kolo : MonoBehaviour
{
    public int pocet_dotykov;
}
