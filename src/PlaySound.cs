using UnityEngine;

/// <summary>
/// Plays sounds by name: each sound is a child object of that name with an AudioSource.
/// </summary>
public class PlaySound : MonoBehaviour
{
    /// <summary>
    /// Plays a sound that lasts until zastav stops it.
    /// </summary>
    public void zahraj(string meno)
    {
    }

    /// <summary>
    /// Plays a sound once.
    /// </summary>
    public void zahraj_shot(string meno)
    {
    }

    /// <summary>
    /// Stops a sound.
    /// </summary>
    public void zastav(string meno)
    {
    }
}
