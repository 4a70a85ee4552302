using UnityEngine;

/// <summary>
/// Rotation handle of the level editor: dragging it turns the selection ("obdlznik2" with the
/// selected objects, and the rectangle "obdlznik") about its centre by the angle the mouse sweeps.
/// </summary>
public class rotate_object_skript : MonoBehaviour
{
    /// <summary>
    /// The handle is being dragged.
    /// </summary>
    public bool rotacia_stlacena;

    private float uhol_mysi_start;
    private float uhol_start;

    private void OnMouseDown()
    {
        rotacia_stlacena = true;
        Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = true;
        uhol_mysi_start = uhol_mysi();
        uhol_start = GameObject.Find("obdlznik2").transform.eulerAngles.z;
    }

    private void OnMouseDrag()
    {
        Quaternion r = Quaternion.Euler(0, 0, uhol_start + uhol_mysi() - uhol_mysi_start);
        GameObject.Find("obdlznik2").transform.rotation = r;
        Camera.main.GetComponent<drag_camera_skript>().obdlznik.transform.rotation = r;
    }

    private void OnMouseUp()
    {
        rotacia_stlacena = false;
        Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = false;
    }

    /// <summary>
    /// Angle in degrees of the mouse around the selection's centre.
    /// </summary>
    private float uhol_mysi()
    {
        Vector3 mys = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 d = mys - GameObject.Find("obdlznik2").transform.position;
        return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
    }
}
