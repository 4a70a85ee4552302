/*
 * Scales this object each frame in proportion to the main camera's orthographic size, so its
 * apparent size on screen stays constant when zooming. Start records the original scale and finds
 * two icon transforms by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class velkost_podla_kamery : MonoBehaviour
    {
        Camera kam;
        Vector3 original_scale;
        Transform ikona_move;
        Transform ikona_rotate;
        public Vector3 offset;
        private float size_st;
        public float koef = 1000000;
        // Use this for initialization
        void Start()
        {
            kam = Camera.main;
            original_scale = transform.localScale;
            ikona_move = GameObject.Find("ikony/ikona_move").transform;
            ikona_rotate = GameObject.Find("ikona_rotate").transform;
        }

        // Update is called once per frame
        void Update()
        {
            // With koef 1000000 and orthographicSize 5, the scale is original×5/1000000; doubling
            // the camera size doubles the scale.
            transform.localScale = original_scale / koef * kam.orthographicSize;
            if (!ikona_rotate.GetComponent<rotate_object_skript>().rotacia_stlacena && transform != ikona_move)
            {  
            }
            size_st = kam.orthographicSize;
        }
    }
