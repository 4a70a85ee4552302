using UnityEngine;

/// <summary>
/// Creates the player character (Panko) in a stage scene.
/// </summary>
public class vytvor_panka_skript : MonoBehaviour
{
    /// <summary>
    /// Current sub-level of the stage scene, 1 to 6.
    /// </summary>
    public static int ppp = 1;
}
