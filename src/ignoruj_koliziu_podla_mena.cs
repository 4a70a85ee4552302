/*
 * Once, after half a second of physics time, makes this object's collider ignore collisions with
 * other colliders chosen three ways: names starting with any listed prefix, objects on any listed
 * layer, and objects carrying any listed tag. Only objects active at that moment are found, so
 * colliders that appear later keep colliding.
 */
using System.Collections.Generic;
using UnityEngine;

public class ignoruj_koliziu_podla_mena : MonoBehaviour
{

    [Tooltip("ignorovanie kolizie medzi 2 objektami")]
    public string[] zaciatky_mien;

    [Tooltip("ignorovanie kolizie medzi tymto objektom a vsetkymi objektami v hladine")]
    public string[] hladiny;

    [Tooltip("ignorovanie kolizie medzi tymto objektom a vsetkymi objektami s tagom")]
    public string[] tagy;


    private float casik;
    private bool aplikovane;

    private void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate returns the fixed step, so casik tracks physics time.
        casik += Time.deltaTime;

        if (casik > .5f && !aplikovane)
        {
            aplikovane = true;

            zapni_ignoraciu();
        }


    }


    private void zapni_ignoraciu()
    {

        // kolizie podla mena
        if (zaciatky_mien.Length > 0)
        {
            foreach (string str in zaciatky_mien)
            {
                Collider[] allObjects = FindObjectsOfType(typeof(Collider)) as Collider[];
                foreach (Collider col in allObjects)
                {
                    // IndexOf == 0 keeps only names that start with the prefix; "wall" matches
                    // "wall_02" but not "old_wall".
                    if (col.name.IndexOf(str) == 0)
                    {
                        Physics.IgnoreCollision(col, GetComponent<Collider>());
                    }
                }
            }
        }

        // kolizie podla layeru
        if (hladiny.Length > 0)
        {
            foreach (string str in hladiny)
            {

                // An unknown layer name gives -1 from NameToLayer, no object matches it and the
                // helper returns null, so that entry is skipped.
                var objs = FindGameObjectsWithLayer(str);
                if (objs != null)
                {
                    foreach (var item in FindGameObjectsWithLayer(str))
                    {
                        if (item.GetComponent<Collider>() != null)
                        {
                            Physics.IgnoreCollision(item.GetComponent<Collider>(), GetComponent<Collider>());
                        }
                    }
                }
            }
        }

        // kolizie podla tagu
        if (tagy.Length > 0)
        {
            foreach (string str in tagy)
            {
                // FindGameObjectsWithTag throws when the tag is not defined in the project, which
                // stops the rest of the tag list.
                GameObject[] allObjects = GameObject.FindGameObjectsWithTag(str);
                foreach (GameObject go in allObjects)
                {
                    if (go.GetComponent<Collider>() != null)
                    {
                        Physics.IgnoreCollision(go.GetComponent<Collider>(), GetComponent<Collider>());
                    }
                }
            }
        }



    }

    /// <summary>
    /// Scans every active GameObject and returns those on the named layer, or null rather than an
    /// empty array when none match.
    /// </summary>
    private GameObject[] FindGameObjectsWithLayer(string layer_string)
    {
        int layer = LayerMask.NameToLayer(layer_string);
        var goArray = (FindObjectsOfType(typeof(GameObject)) as GameObject[]);
        var goList = new List<GameObject>();
        for (int i = 0; i < goArray.Length; i++)
        {
            if (goArray[i].layer == layer)
            {
                goList.Add(goArray[i]);
            }
        }
        if (goList.Count == 0)
        {
            return null;
        }
        return goList.ToArray();
    }
}
