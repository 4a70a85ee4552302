/*
 * Each frame, redraws the LineRenderer as a polyline through the current positions of the objects
 * in objekty, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class line_skript : MonoBehaviour {

    LineRenderer lr;
    public List<GameObject> objekty = new List<GameObject>();
    
    // Use this for initialization
    void Start () {
        lr = GetComponent<LineRenderer>();
        lr.enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
        // With fewer than two objects the line is not updated and keeps the points it last had.
        if (objekty.Count >= 2)
        {
            lr.positionCount = objekty.Count;
            for (int i = 0; i < objekty.Count; i++)
            {
                lr.SetPosition(i, objekty[i].transform.position);
            }
        }
	}
}
