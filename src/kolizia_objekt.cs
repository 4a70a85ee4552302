/*
 * Once this object moves faster than 5, it stops colliding with "panko/ragdoll_panko" and every
 * collider in move_controller_script.pole_flip and pole_bike. After its speed stays under 0.05 for
 * more than 5 seconds of physics time, those collisions are restored.
 */
using UnityEngine;

public class kolizia_objekt : MonoBehaviour
{

    private Rigidbody rb;
    private bool ignoruje;

    private Rigidbody panko_rb;
    private float casik;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();


        panko_rb = GameObject.Find("panko/ragdoll_panko").GetComponent<Rigidbody>();
    }


    void FixedUpdate()
    {

        // The gap between the 5 and 0.05 thresholds keeps it from switching back and forth, and
        // ignoruje makes each switch run only once.
        if (rb.velocity.magnitude > 5 && !ignoruje)
        {
            ignoruje = true;
            Physics.IgnoreCollision(panko_rb.GetComponent<Collider>(), GetComponent<Collider>(), true);
            foreach (GameObject g in move_controller_script.pole_flip)
            {
                Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>(), true);
            }
            foreach (GameObject g in move_controller_script.pole_bike)
            {
                Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>(), true);
            }
        }

        if (rb.velocity.magnitude < 0.05f && ignoruje)
        {
            // casik counts one unbroken rest; any movement starts it again.
            casik += Time.deltaTime;
            // At the default 0.02 s fixed step this is about 250 consecutive resting steps.
            if (casik > 5)
            {
                casik = 0;
                ignoruje = false;
                Physics.IgnoreCollision(panko_rb.GetComponent<Collider>(), GetComponent<Collider>(), false);
                foreach (GameObject g in move_controller_script.pole_flip)
                {
                    Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>(), false);
                }
                foreach (GameObject g in move_controller_script.pole_bike)
                {
                    Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>(), false);
                }
            }
        }
        else
        {
            casik = 0;
        }



    }
}
