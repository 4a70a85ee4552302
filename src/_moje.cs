/*
 * Static helpers used across scenes: copying a transform, an inclusive random integer, signed
 * Euler angles, sorting layers, the level number from the scene name, a camera-bounds test and an
 * on-screen debug log. Only the log keeps state: a static reference to a Text object under the
 * Canvas, found on first use, and a static flag that decides whether that object is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class _moje
{
    public static GameObject log_txt = null;
    public static bool ukaz_log_txt;

    public _moje()
    {
    }

    public static void kopiruj_transform(GameObject obj, GameObject kam)
    {
        obj.transform.position = kam.transform.position;
        obj.transform.rotation = kam.transform.rotation;
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its max, so adding 1 makes the upper bound inclusive:
    /// random_range(20, 80) returns 20 to 80.
    /// </summary>
    public static int random_range(int od_vratane, int do_vratane)
    {
        int vys = UnityEngine.Random.Range(od_vratane, do_vratane + 1);
        vys = Mathf.FloorToInt(vys);
        return vys;
    }
    /// <summary>
    /// eulerAngles come back in 0 to 360, so any axis above 180 is shifted down by 360. For example
    /// 350 becomes -10 and 90 stays 90, which gives -180 to 180 as the Inspector shows.
    /// </summary>
    public static Vector3 uhol_inspector(GameObject go)
    {
        float uhol_x = go.transform.rotation.eulerAngles.x;
        if (uhol_x > 180)
        {
            uhol_x = uhol_x - 360;
        }

        if (uhol_x < -180)
        {
            uhol_x = uhol_x + 360;
        }

        float uhol_y = go.transform.rotation.eulerAngles.y;
        if (uhol_y > 180)
        {
            uhol_y = uhol_y - 360;
        }
        if (uhol_y < -180)
        {
            uhol_y = uhol_y + 360;
        }

        float uhol_z = go.transform.rotation.eulerAngles.z;
        if (uhol_z > 180)
        {
            uhol_z = uhol_z - 360;
        }
        if (uhol_z < -180)
        {
            uhol_z = uhol_z + 360;
        }

        return new Vector3(uhol_x, uhol_y, uhol_z);
    }

    /// <summary>
    /// With vratane_deti true, every Renderer on obj and its descendants, obj's own included, gets
    /// the layer. With false only obj's own Renderer does, and obj must have one.
    /// </summary>
    public static void nastav_sorting_layer(GameObject obj, string hladina, bool vratane_deti)
    {
        if(vratane_deti == true)
        {
            Renderer[] childRenderers = obj.GetComponentsInChildren<Renderer>();
            foreach(Renderer chilndRenderer in childRenderers)
            {
                chilndRenderer.sortingLayerName = hladina;
            }
        }

        if(vratane_deti == false)
        {
            obj.GetComponent<Renderer>().sortingLayerName = hladina;
        }
    }
    /// <summary>
    /// A scene name starting with "level" must have three digits at index 5 or int.Parse throws;
    /// for example "level012" gives 12. Any other name gives 0.
    /// </summary>
    public static int levelka_podla_sceny()
    {
        int vys = 0;
        string s = SceneManager.GetActiveScene().name;
        if (s.IndexOf("level") == 0)
        {
            vys = int.Parse(s.Substring(5, 3));
        }
        return vys;
    }
    /// <summary>
    /// The camera's world rectangle comes from the orthographic size, which is half the height, and
    /// the aspect. offset widens it on every side: positive counts objects just outside as on
    /// screen, negative needs them that far inside. Example: size 5, aspect 2 and camera x 0 put
    /// borders at ±10, so a target at x 10.5 with offset 1 has rightDist 0.5 and passes
    /// horizontally.
    /// </summary>
    public static bool on_screen(Transform target, float offset)
    {
        // Kamera na scéne
        float theScreenY = 2 * Camera.main.orthographicSize; // Výška v metroch
        float theScreenX = theScreenY * Camera.main.aspect; // Šírka v metroch

        // Pozícia kamery
        float cameraX = Camera.main.transform.position.x;
        float cameraY = Camera.main.transform.position.y;

        // Hranice kamery
        float rightBorder = cameraX + (theScreenX * 0.5f); // 1/2 šírky
        float leftBorder = cameraX - (theScreenX * 0.5f);
        float topBorder = cameraY + (theScreenY * 0.5f); // 1/2 výšky
        float bottomBorder = cameraY - (theScreenY * 0.5f);

        // Určenie, či je objekt vo viditeľnosti kamery.
        float rightDist = rightBorder - target.position.x + offset;
        float leftDist = target.position.x - leftBorder + offset;
        float topDist = topBorder - target.position.y + offset;
        float bottomDist = target.position.y - bottomBorder + offset;

        bool vys = (rightDist > 0 && leftDist > 0 && topDist > 0 && bottomDist > 0) ? true : false;
        return vys;
    }
    /// <summary>
    /// Appends s as a new line; with vymaz_stare the text is cleared first, so only s remains. The
    /// first call, or the first after the stored object is destroyed (Unity's == null is then
    /// true), finds Canvas/log_txt and empties it. That path needs a Canvas with a log_txt child.
    /// Every call also shows or hides the object according to ukaz_log_txt.
    /// </summary>
    public static void log(string s, bool vymaz_stare)
    {
        // Sekcia pre spoločný LOG pre debugovacie účely
        if (log_txt == null)
        {
            log_txt = GameObject.Find("Canvas").transform.Find("log_txt").gameObject;
            log_txt.GetComponent<Text>().text = string.Empty;
        }

        if (!ukaz_log_txt)
        {
            log_txt.SetActive( false );
        }
        else
        {
            log_txt.SetActive(true);
        }

        if (vymaz_stare)
        {
            log_txt.GetComponent<Text>().text = string.Empty;
        }
        log_txt.GetComponent<Text>().text = log_txt.GetComponent<Text>().text + s + "\n";
        // End of Sekcia pre spoločný LOG
    }
    /// <summary>
    /// Behaves the same as log(s, false).
    /// </summary>
    public static void log(string s)
    {

        if(log_txt == null)
        {
                log_txt = GameObject.Find("Canvas").transform.Find("log_txt").gameObject;
                log_txt.GetComponent<Text>().text = string.Empty;
        }

        if(!ukaz_log_txt)
        {
            log_txt.SetActive(false);
        }
        else
        {
            log_txt.SetActive(true);
        }

            log_txt.GetComponent<Text>().text = log_txt.GetComponent<Text>().text + s + "\n";
    }
}
