using UnityEngine;

/// <summary>
/// Tells whether the torso is being crushed.
/// </summary>
public class dotyk_drtenie : MonoBehaviour
{
    public bool je_drteny;
}
