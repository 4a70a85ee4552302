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
        AudioSource zvuk = najdi(meno);
        if (zvuk != null && !zvuk.isPlaying)
        {
            zvuk.Play();
        }
    }

    /// <summary>
    /// Plays a sound once.
    /// </summary>
    public void zahraj_shot(string meno)
    {
        AudioSource zvuk = najdi(meno);
        if (zvuk != null)
        {
            zvuk.PlayOneShot(zvuk.clip);
        }
    }

    /// <summary>
    /// Stops a sound.
    /// </summary>
    public void zastav(string meno)
    {
        AudioSource zvuk = najdi(meno);
        if (zvuk != null)
        {
            zvuk.Stop();
        }
    }

    /// <summary>
    /// The child AudioSource named after the sound; null when this object has no such sound.
    /// </summary>
    AudioSource najdi(string meno)
    {
        Transform t = transform.Find(meno);
        return t == null ? null : t.GetComponent<AudioSource>();
    }
}
