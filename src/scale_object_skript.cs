/*
 * Resizes the rectangle obdlznik when this handle is dragged. Mouse down turns off camera dragging
 * and records the start point and starting scale. It also moves every mys_detektor under obdlznik2
 * into a temporary child, skalar. Each drag frame turns the cursor position into per-axis factors,
 * clamps them, and applies them to both obdlznik and skalar. Mouse up returns the detectors to
 * obdlznik2, destroys skalar, re-enables the camera script and calls its odznac_vsetko.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scale_object_skript : MonoBehaviour
    {
        private Vector3 screenPoint;
        private float _lockedYPosition;
        private float pov_uhol;
        private Transform ikona_move;
        private Transform ikona_right;
        private Transform ikona_left;
        private Transform obdlznik2;
        private Transform obdlznik;
        private Transform edge_right;
        private Transform edge_left;
        private Vector3 start_point;
        private Vector3 end_point;
        private Vector3 start_scale;
        private GameObject skalar;
        private Vector3 start_ikona_left_position;
        private Vector3 start_ikona_right_position;
        private Vector3 old_pos_ikona_left;

        // Use this for initialization
        void Start()
        {
            ikona_move = GameObject.Find("ikony").transform.Find("ikona_move");
            ikona_right = ikona_move.Find("ikona_right").transform;
            ikona_left = ikona_move.Find("ikona_left").transform;

            // obdlznik is the rectangle whose scale changes; obdlznik2 holds the detectors that
            // follow it through skalar.
            obdlznik2 = GameObject.Find("obdlznik2").transform;
            obdlznik = GameObject.Find("obdlznik").transform;
            edge_right = obdlznik.Find("edge_right");
            edge_left = obdlznik.Find("edge_left");

        }

        /// <summary>
        /// Handles under "menu" do nothing; for the others camera dragging is switched off until
        /// mouse up.
        /// </summary>
        private void OnMouseDown()
        {

            if (transform.parent.parent.parent != null && transform.parent.parent.parent.name == "menu")
            {
                return;
            }
            Camera.main.GetComponent<drag_camera_skript>().enabled = false;
            Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = true;
            Camera.main.GetComponent<drag_camera_skript>().obdlznik.GetComponent<Collider>().enabled = false;

            //Convert to world point
            Vector3 screenPoint1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            // screenPoint is never assigned in this class, so a depth of 0 is passed. Only the
            // local x and y of the result are used later.
            Vector3 point = Camera.main.ScreenToWorldPoint(screenPoint1);

            start_point = point;

            // Every drag frame multiplies this stored scale by fresh factors, so scaling does not
            // build up from one frame to the next.
            start_scale = obdlznik.localScale;

            //Scale
            skalar = new GameObject();
            // skalar sits at obdlznik2's origin with its rotation, so scaling skalar stretches the
            // detectors about that origin along the rectangle's own axes.
            skalar.transform.parent = obdlznik2;
            skalar.name = "skalar";
            skalar.transform.localPosition = Vector3.zero;
            skalar.transform.rotation = obdlznik2.transform.rotation;
            // With exactly four children under obdlznik2, skalar takes the rotation of the first
            // mys_detektor found instead of obdlznik2's.
            if (obdlznik2.childCount == 4)
            {//caste na jeden rychly klik, obdlznik2 sa nestihne pootocit a urobi to len pre 1 child - potom sa to stratí uz pre vsetky ostatne
                skalar.transform.rotation = obdlznik2.GetComponentsInChildren<mys_detektor>(true)[0].transform.rotation;
                print("nastavujem rotaciu podla jedineho objektu");
            }
            //odchytim mys_detektory pod obdlznik2
            mys_detektor[] detektory = obdlznik2.GetComponentsInChildren<mys_detektor>(true);
            foreach (mys_detektor d in detektory)
            {
                d.transform.parent = skalar.transform;
                print("presuvam do skalar..............");
            }

            start_ikona_left_position = ikona_left.position; //nejak rotaciu hack...
            start_ikona_right_position = ikona_right.position; //nejak rotaciu hack...
        }
        public void OnMouseDrag()
        {
            if (transform.parent.parent.parent != null && transform.parent.parent.parent.name == "menu")
            {
                return;
            }
            Camera.main.GetComponent<drag_camera_skript>().obdlznik.GetComponent<Collider>().enabled = false;

            //Convert to world point
            Vector3 screenPoint1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 point = Camera.main.ScreenToWorldPoint(screenPoint1);

            end_point = point;

            //Set new scale

            float new_scale_x = 1f;
            float new_scale_y = 1f;
            bool normal_rotation = false;

            int rotace = Mathf.RoundToInt(Mathf.Abs(obdlznik.rotation.eulerAngles.z));
            if (rotace == 90 || rotace == 270)
            {
                normal_rotation = true;
            }
            // Both points go through the current transform, so scale applied on earlier frames
            // cancels out of the ratio. For example, grabbing at local x 0.5 and dragging to 0.75
            // gives a factor of 1.5. A start point at local x 0 gives an infinite or NaN factor.
            new_scale_x = obdlznik.InverseTransformPoint(end_point).x / obdlznik.InverseTransformPoint(start_point).x;
            new_scale_y = obdlznik.InverseTransformPoint(end_point).y / obdlznik.InverseTransformPoint(start_point).y;

            // This is the smallest allowed size. Below three times it on both
            // axes the move icon is hidden so it does not cover the handle.
            float minScale = 0.01f;

            if (start_scale.x * new_scale_x < minScale * 3 && start_scale.y * new_scale_y < minScale * 3)
            {
                ikona_move.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                ikona_move.GetComponent<SpriteRenderer>().enabled = true;
            }
            // Clamp example: start_scale.x 0.5 with factor 0.01 gives 0.005, so the factor is
            // raised to 0.02 and the width stays at 0.01. A negative factor, from crossing the
            // pivot, is clamped the same way.
            if (start_scale.x * new_scale_x < minScale)
            {
                new_scale_x = (minScale / start_scale.x);
            }
            if (start_scale.y * new_scale_y < minScale)
            {
                new_scale_y = (minScale / start_scale.y);
            }

            // With keep-ratio set on the selected object, both factors become the larger one. For
            // example, 1.2 and 0.8 give 1.2 on both axes, applied after the minimum clamp.
            if(drag_camera_skript.selected.GetComponent<vlastnosti_obj>().moj_keep_ratio)
            {
                if (new_scale_x > new_scale_y)
                {
                    new_scale_y = new_scale_x;
                }
                if (new_scale_y > new_scale_x)
                {
                    new_scale_x = new_scale_y;
                }
            }

            // z stays at its starting value; only x and y are scaled.
            obdlznik.localScale = new Vector3(start_scale.x * new_scale_x, start_scale.y * new_scale_y, start_scale.z);
            // skalar gets the factors divided by 100, with z at 1. For example, factors 1.5 and 2
            // become 0.015 and 0.02.
            skalar.transform.localScale = new Vector3(new_scale_x, new_scale_y, 100f)/100;

        }
        private void OnMouseUp()
        {
            if (transform.parent.parent.parent != null && transform.parent.parent.parent.name == "menu")
            {
                return;
            }

            // The detectors are reparented with their world transform kept, so they keep the size
            // and position they reached through skalar before it is destroyed.
            Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = false;

            mys_detektor[] detektory = skalar.GetComponentsInChildren<mys_detektor>(true);
            foreach (mys_detektor d in detektory)
            {
                d.transform.parent = obdlznik2.transform;
                print("presuvam naspat do obdlznik2.............");
            }
            Destroy(skalar);

            Camera.main.GetComponent<drag_camera_skript>().enabled = true;
            Camera.main.GetComponent<drag_camera_skript>().odznac_vsetko();

        }
    }
