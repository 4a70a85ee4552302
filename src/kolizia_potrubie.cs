/*
 * Two seconds of physics time after a collider tagged "koncatina" hits it, stops this object
 * colliding with "panko/ragdoll_panko" and every collider in move_controller_script.pole_flip. The
 * hit also copies zostan_stat into the static move_controller_script.zostan_stat.
 */
using UnityEngine;

public class kolizia_potrubie : MonoBehaviour
{

    private Rigidbody rb;
    private bool ignoruje;

    private Rigidbody panko_rb;
    /// <summary>
    /// -1 means no countdown is running; each new hit restarts it from 0.
    /// </summary>
    private float casovac = -1;



    public bool zostan_stat = true;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        panko_rb = GameObject.Find("panko/ragdoll_panko").GetComponent<Rigidbody>();
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.tag == "koncatina")
        {
            casovac = 0;
            move_controller_script.zostan_stat = zostan_stat;
        }
    }

    void FixedUpdate()
    {

        if (casovac >= 0)
            casovac += Time.deltaTime;

        if (casovac >= 2)
        {
            casovac = -1;
            Physics.IgnoreCollision(panko_rb.GetComponent<Collider>(), GetComponent<Collider>(), true);

            foreach (GameObject g in move_controller_script.pole_flip)
            {
                Physics.IgnoreCollision(g.GetComponent<Collider>(), GetComponent<Collider>(), true);
            }
        }
    }
}
