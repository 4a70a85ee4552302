/*
 * At Start, moves this object under another one: its grandparent when parent_string is empty,
 * otherwise the object found by that name.
 */
using UnityEngine;

public class nastav_parent : MonoBehaviour
{
    [TooltipAttribute("prezdny retazec znamena ze parent je dedo(ked sa ma obrazok hybat)")]
    public string parent_string = "bordel";
    // Start is called before the first frame update
    void Start()
    {
        if (parent_string.Length == 0)
        {
            transform.parent = transform.parent.parent;
        }
        else
        {
            // With the default "bordel", that object must exist in the scene; otherwise Find
            // returns null and .transform throws.
            transform.parent = GameObject.Find(parent_string).transform;
        }
    }
}
