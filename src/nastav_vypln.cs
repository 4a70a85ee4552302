/*
 * Centres the child vypln on this object and gives it this sprite's size, and sizes the
 * BoxCollider to the same width and height with depth 2. OnValidate reruns this when inspector
 * values change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;



public class nastav_vypln : MonoBehaviour
{
    Transform vypln;
    BoxCollider coll;
    SpriteRenderer sp;

    void Start2()
    {
        vypln = transform.Find("vypln");
        coll = GetComponent<BoxCollider>();
        sp = GetComponent<SpriteRenderer>();
        nastav();
    }
    private void OnValidate()
    {
        nastav();
    }

    void nastav()
    {
        // Start2 is not a Unity message, so it runs only from here on first use; without a child
        // named vypln the field stays null and the next line throws.
        if(vypln == null)
        {
            Start2();
        }
        vypln.localPosition = Vector3.zero;
        vypln.GetComponent<SpriteRenderer>().size = sp.size;
        coll.size = new Vector3(sp.size.x, sp.size.y, 2);
    }
}
