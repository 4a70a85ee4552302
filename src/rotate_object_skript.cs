using UnityEngine;

/// <summary>
/// Rotation handle of the level editor.
/// </summary>
public class rotate_object_skript : MonoBehaviour
{
    /// <summary>
    /// The handle is being dragged.
    /// </summary>
    public bool rotacia_stlacena;
}
