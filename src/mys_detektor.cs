using UnityEngine;

/// <summary>
/// Marks an editable object in the level editor.
/// </summary>
public class mys_detektor : MonoBehaviour
{
}
