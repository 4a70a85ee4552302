/*
 * When a collider tagged "koncatina" hits this object, sets odpadni on the move_controller_script
 * of "panko/ragdoll_panko"; with iba_raz set, only the first such hit does so.
 */
using UnityEngine;

public class kolizia_odpadni : MonoBehaviour
{

    // kolizie zastavovacov, ktore ostavaju v scene aj pre dalsie levely
    public bool iba_raz;

    private Rigidbody panko_rb;
    private bool uz_odpadol;

    void Start()
    {
        panko_rb = GameObject.Find("panko/ragdoll_panko").GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (iba_raz && uz_odpadol) return;

        if (collision.collider.gameObject.tag == "koncatina")
        {
            uz_odpadol = true;

            panko_rb.GetComponent<move_controller_script>().odpadni = true;
        }
    }

}
