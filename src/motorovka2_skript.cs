/*
 * Flings and damages ragdoll parts that touch this object, with spray particles, camera shake and
 * impact sounds. Start finds the spray and PlaySound under "podmotorovka", plays the base sound
 * and enables each child Animation. Each qualifying contact restarts a timer that FixedUpdate
 * reads to stop the impact sounds.
 */
using UnityEngine;

public class motorovka2_skript : MonoBehaviour {

    Transform striekacka;
    PlaySound ps;
    float cas_zaciatku_hrania;
    bool zvuk_spusteny;

    // Use this for initialization
    void Start()
    {
        striekacka = transform.Find("podmotorovka/striekacka");
        ps = transform.Find("podmotorovka/gramec").GetComponent<PlaySound>();
        if (ps != null)
        {
            ps.zahraj("motorovka01");
        }
        foreach (Transform o in transform)
        {
            if (o.GetComponent<Animation>() != null)
            {
                o.GetComponent<Animation>().enabled = true;
            }
        }
    }

    private void FixedUpdate()
    {
        // The timer is refreshed on every qualifying contact, so the sounds stop 1.2 s after the
        // last hit. For example, a hit at t=3.0 stops them just after t=4.2.
        if (Time.time > cas_zaciatku_hrania + 1.2f && zvuk_spusteny)
        {
            zvuk_spusteny = false;
            ps.zastav("pila_iskra");
            ps.zastav("striekanie01");
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag == "koncatina" || contact.otherCollider.tag == "ud")
            {

                Rigidbody rb = contact.otherCollider.GetComponent<Rigidbody>();
                // Casting to Vector2 drops z, so the hit body moves at 20 units/s straight away
                // from this object in the XY plane, with zero z velocity.
                Vector2 dir = (Vector2)(rb.position - transform.position).normalized;
                rb.velocity = dir * 20;

                Camera.main.GetComponent<Awesome2DCamera>().shakeDuration = 0.5f;
                Camera.main.GetComponent<Awesome2DCamera>().shakeAmount = 0.08f;

                striekacka.position = contact.point;
                striekacka.rotation = Quaternion.LookRotation(dir);
                striekacka.GetComponent<ParticleSystem>().Play();

                // The flag keeps repeated contacts from restarting the impact sounds while they
                // are still playing.
                if (!zvuk_spusteny)
                {
                    ps.zahraj("pila_iskra");
                    ps.zahraj("striekanie01");
                }
                cas_zaciatku_hrania = Time.time;
                zvuk_spusteny = true;
            }

            if (contact.otherCollider.tag == "koncatina")
            {
                if (contact.otherCollider.GetComponent<napatie_skript>() != null)
                {
                    contact.otherCollider.GetComponent<napatie_skript>().zivot = 0;
                }
                if (contact.otherCollider.name == "torso")
                {
                    GameObject.Find("ragdoll_panko").GetComponent<move_controller_script>().mrtvy = true;
                }
            }


        }
    }
}
