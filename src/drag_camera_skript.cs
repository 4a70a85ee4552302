using UnityEngine;

/// <summary>
/// Level editor camera: drags the view and manages the selection.
/// </summary>
public class drag_camera_skript : MonoBehaviour
{
    /// <summary>
    /// Selected editor object.
    /// </summary>
    public static GameObject selected;
    /// <summary>
    /// Next free object id.
    /// </summary>
    public int id;
    /// <summary>
    /// Next free group number.
    /// </summary>
    public int poradove_cislo_group;
    /// <summary>
    /// Stops dragging the view while menus or handles are in use.
    /// </summary>
    public bool zakaz_drag;
    /// <summary>
    /// Selection rectangle.
    /// </summary>
    public GameObject obdlznik;

    /// <summary>
    /// The "normal" tool button: deselects everything and adds a pending joint.
    /// </summary>
    public void normal_btn_click()
    {
    }

    /// <summary>
    /// Removes the selection rectangle.
    /// </summary>
    public void odprac_obdlznik()
    {
    }

    /// <summary>
    /// Deselects everything.
    /// </summary>
    public void odznac_vsetko()
    {
    }
}
