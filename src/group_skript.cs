/*
 * Stores an Inspector-set list of GameObjects and an integer poradove_cislo, with no behaviour of
 * its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class group_skript : MonoBehaviour
{
    public List<GameObject> objekty = new List<GameObject>();
    public int poradove_cislo;

    // Use this for initialization
    void Start()
    {
    }
}
