using UnityEngine;

/// <summary>
/// Detects touch swipes and taps.
/// </summary>
public class SwipeManager : MonoBehaviour
{
    /// <summary>
    /// Swipe detected this frame; None when there was none.
    /// </summary>
    public static Swipes direction = Swipes.None;
}
