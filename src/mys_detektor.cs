using UnityEngine;

/// <summary>
/// Marks an editable object in the level editor. A click on the object selects it: it becomes
/// drag_camera_skript.selected and moves under "obdlznik2", inside the selection rectangle
/// "obdlznik", with the handles of "ikony" placed on the rectangle.
/// </summary>
public class mys_detektor : MonoBehaviour
{
    private void OnMouseDown()
    {
        drag_camera_skript kamera = Camera.main.GetComponent<drag_camera_skript>();
        Transform editacia = GameObject.Find("editacia").transform;
        Transform obdlznik2 = GameObject.Find("obdlznik2").transform;
        // Only level objects are selected, not the templates in the menu; nothing while a menu or
        // a handle is in use.
        if (kamera.zakaz_drag || !transform.IsChildOf(editacia) || transform.parent == obdlznik2)
        {
            return;
        }
        kamera.odznac_vsetko();
        drag_camera_skript.selected = gameObject;

        // The rectangle and obdlznik2 take the object's place, so the scale handles scale about its
        // centre along its own axes.
        Transform obdlznik = kamera.obdlznik.transform;
        obdlznik.gameObject.SetActive(true);
        obdlznik.position = transform.position;
        obdlznik.rotation = transform.rotation;
        obdlznik.localScale = new Vector3(transform.lossyScale.x, transform.lossyScale.y, 1);
        obdlznik2.position = transform.position;
        obdlznik2.rotation = transform.rotation;
        transform.SetParent(obdlznik2, true);

        Transform ikony = GameObject.Find("ikony").transform;
        foreach (Transform ikona in ikony)
        {
            ikona.gameObject.SetActive(true);
        }
        Transform ikona_move = ikony.Find("ikona_move");
        ikona_move.position = obdlznik.position;
        ikona_move.rotation = obdlznik.rotation;
        ikona_move.Find("ikona_right").position = obdlznik.Find("edge_right").position;
        ikona_move.Find("ikona_left").position = obdlznik.Find("edge_left").position;
        ikony.Find("ikona_rotate").position = obdlznik.TransformPoint(new Vector3(0, 0.5f, 0));
    }
}
