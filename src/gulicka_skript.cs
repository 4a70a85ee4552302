/*
 * On its first collision with a collider whose name contains "foot", pushes that body along +x and
 * sets odpadni on the move_controller_script found on "ragdoll_panko".
 */
using UnityEngine;

public class gulicka_skript : MonoBehaviour
{

    private move_controller_script mcs;

    private void Start()
    {
        mcs = GameObject.Find("ragdoll_panko").GetComponent<move_controller_script>();
    }


    private void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        // Collision messages still reach disabled scripts, so this check, together with enabled
        // being set false below, limits the effect to one per object.
        if (!enabled) return;
        foreach (ContactPoint contact in collision.contacts)
        {
            // The first foot contact takes the force, once for the whole collision.
            if (contact.otherCollider.name.IndexOf("foot") > -1)
            {
                contact.otherCollider.GetComponent<Rigidbody>().AddForce(new Vector3(1500, 0, 0));
                mcs.odpadni = true;
                enabled = false;
                break;
            }
        }


    }
}
