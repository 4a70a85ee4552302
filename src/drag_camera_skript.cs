using UnityEngine;

/// <summary>
/// Level editor camera: drags and zooms the view and manages the selection. A selected object sits under
/// "obdlznik2" inside the selection rectangle "obdlznik", with the handles under "ikony" around it.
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
    /// Stops dragging and zooming the view while menus or handles are in use.
    /// </summary>
    public bool zakaz_drag;
    /// <summary>
    /// Selection rectangle.
    /// </summary>
    public GameObject obdlznik;

    private Vector3 chyteny_bod;
    private bool tahanie;

    void Start()
    {
        // The selection is static, so a new editor session starts with none.
        selected = null;
    }

    void Update()
    {
        if (zakaz_drag)
        {
            tahanie = false;
            return;
        }
        // The mouse wheel zooms the view by a unit of size a step, never down to 0.
        Camera kamera = GetComponent<Camera>();
        if (kamera.orthographicSize - Input.mouseScrollDelta.y > 0)
        {
            kamera.orthographicSize -= Input.mouseScrollDelta.y;
        }
        // The world point grabbed at mouse down stays under the mouse while the button is held.
        if (Input.GetMouseButtonDown(0))
        {
            chyteny_bod = bod_mysi();
            tahanie = true;
        }
        if (tahanie && Input.GetMouseButton(0))
        {
            Vector3 posun = chyteny_bod - bod_mysi();
            posun.z = 0;
            transform.position += posun;
        }
        if (!Input.GetMouseButton(0))
        {
            tahanie = false;
        }
    }

    private Vector3 bod_mysi()
    {
        return GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// The "normal" tool button: deselects everything and adds a pending joint. A joint not yet
    /// attached (connected_body_id 0) is attached to the editor object it was dropped on.
    /// </summary>
    public void normal_btn_click()
    {
        odznac_vsetko();
        mys_detektor[] objekty = GameObject.Find("editacia").GetComponentsInChildren<mys_detektor>(true);
        foreach (mys_detektor joint in objekty)
        {
            vlastnosti_obj vj = joint.GetComponent<vlastnosti_obj>();
            if (vj.vars.name.IndexOf("joint") == -1 || vj.vars.connected_body_id != 0)
            {
                continue;
            }
            foreach (mys_detektor telo in objekty)
            {
                vlastnosti_obj vt = telo.GetComponent<vlastnosti_obj>();
                Collider c = telo.GetComponent<Collider>();
                if (vt.vars.name.IndexOf("joint") > -1 || vt.vars.name.IndexOf("hero") > -1 || c == null)
                {
                    continue;
                }
                Vector3 p = joint.transform.position;
                Bounds b = c.bounds;
                if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y)
                {
                    vj.vars.connected_body_id = vt.vars.id;
                    vj.connected_body = telo.GetComponent<Rigidbody>();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the selection rectangle: the selected objects go back under "editacia" and the
    /// rectangle and its handles are hidden.
    /// </summary>
    public void odprac_obdlznik()
    {
        Transform editacia = GameObject.Find("editacia").transform;
        foreach (Transform t in GameObject.Find("obdlznik2").transform)
        {
            if (t.GetComponent<mys_detektor>() != null)
            {
                t.SetParent(editacia, true);
            }
        }
        obdlznik.SetActive(false);
        foreach (Transform ikona in GameObject.Find("ikony").transform)
        {
            ikona.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Deselects everything.
    /// </summary>
    public void odznac_vsetko()
    {
        odprac_obdlznik();
        selected = null;
    }
}
