/*
 * Pushes the ragdoll's torso while the torso is inside this object's trigger. Start finds the
 * ragdoll and its torso Rigidbody by path. The trigger handlers set the dotyk flag. FixedUpdate
 * applies a force along the direction given by this object's z rotation.
 */
using UnityEngine;

public class posuvak_skript : MonoBehaviour
{
    public float sila = 100;
    private bool trigger_nastaveny;
    GameObject panko;
    Rigidbody torso_rb;
    bool dotyk;

    void Start()
    {
        panko = GameObject.Find("panko/ragdoll_panko");
        torso_rb = GameObject.Find("panko/ragdoll_panko/torso").transform.GetComponent<Rigidbody>();
    }


    void FixedUpdate()
    {
        if (!trigger_nastaveny)
        {
            // This runs only in the first physics step. Unity does not support triggers on concave
            // MeshColliders, so convex is set before isTrigger.
            GetComponent<MeshCollider>().convex = true;
            GetComponent<MeshCollider>().isTrigger = true;
            trigger_nastaveny = true;
        }

        if (dotyk)
        {
            var smer = transform.rotation.eulerAngles.z;
            // Rotates the x axis by the z angle: 0 gives (1,0,0), 90 gives (0,1,0), 180 gives
            // (-1,0,0).
            Vector3 smerVektorZasah = Quaternion.AngleAxis(smer, Vector3.forward) * Vector3.right;
            // Added every physics step while dotyk stays true, so the push keeps building until
            // the torso leaves.
            torso_rb.AddForce(smerVektorZasah * sila);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "torso")
        {
            dotyk = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "torso")
        {
            dotyk = false;
        }
    }
}
