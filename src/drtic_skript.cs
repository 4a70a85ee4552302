/*
 * Reacts to collisions by name: a collider whose name contains "zastavovac" clears aktivny, and
 * one containing "ragdoll_panko" stops colliding with this object's collider from then on.
 */
using UnityEngine;


public class drtic_skript : MonoBehaviour
{

    public bool aktivny = true;

    public float min_cas_drtenia = 1f;
    public float max_rychlost_drtenia = 0.5f;


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.name.IndexOf("zastavovac") > -1)
        {
            aktivny = false;
        }

        if (collision.collider.gameObject.name.IndexOf("ragdoll_panko") > -1)
        {
            Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
        }
    }

}
