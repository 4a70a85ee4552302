/*
 * Holds an Inspector-edited list of float values and a free-text note about them.
 */
using System.Collections.Generic;
using UnityEngine;

public class hodnota_skript : MonoBehaviour
{

    public List<float> hodnoty = new List<float>();
    [TextArea]
    public string poznamka = "napr. hodnota[1] - torque pre koleso valca";
}
