/*
 * Flings and damages ragdoll parts on contact, like the spray-and-sound handler, with the spray
 * and PlaySound directly under this object. It adds a branch for colliders on the "bike" layer.
 * Wheel or frame hits tear the wheel off, make the rider fall off a segway, cart or pogo parent,
 * and knock the part back. This branch runs only while the cached move_controller_script mc does
 * not report the rider as dead.
 */
using UnityEngine;

public class motorovka_skript : MonoBehaviour {

    Transform striekacka;
    PlaySound ps;
    float cas_zaciatku_hrania;
    bool zvuk_spusteny;
    move_controller_script mc;

    // Use this for initialization
    void Start () {
        striekacka = transform.Find("striekacka");
        ps = transform.Find("gramec").GetComponent<PlaySound>();
        if (ps != null)
        {
            ps.zahraj("motorovka01");
        }
        foreach (Transform o in transform)
        {
            if(o.GetComponent<Animation>() != null)
            {
                o.GetComponent<Animation>().enabled = true;
            }
        }

        // Because the path is searched from the root, ragdoll_panko is found under an object named
        // panko. Only the bike branch below reads mc.
        mc = GameObject.Find("panko/ragdoll_panko").GetComponent<move_controller_script>();
    }

    private void FixedUpdate()
    {
        // The 1.2 s window restarts on each body-part hit, so the impact sounds run until contacts
        // have stopped for that long.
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
                // Casting to Vector2 drops z, so the body moves at 20 units/s directly away from
                // this object within the XY plane.
                Vector2 dir = (Vector2)(rb.position - transform.position).normalized;
                rb.velocity = dir * 20;

                Camera.main.GetComponent<Awesome2DCamera>().shakeDuration = 0.5f;
                Camera.main.GetComponent<Awesome2DCamera>().shakeAmount = 0.08f;

                striekacka.position = contact.point;
                striekacka.rotation = Quaternion.LookRotation(dir);
                striekacka.GetComponent<ParticleSystem>().Play();

                if (!zvuk_spusteny)
                {
                    ps.zahraj("pila_iskra");
                    ps.zahraj("striekanie01");
                }
                cas_zaciatku_hrania = Time.time;
                zvuk_spusteny = true;
            }

            // A limb-tagged collider that carries napatie_skript has zivot set to 0. If that
            // collider is named torso, the ragdoll is also marked mrtvy.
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

            //bu_bike-----------------------------------
            if (contact.otherCollider.gameObject.layer == LayerMask.NameToLayer("bike"))
            {
                // IndexOf matches any collider whose name contains koleso or kostra anywhere, such
                // as a numbered copy.
                if (contact.otherCollider.name.IndexOf("koleso") > -1 ||
                    contact.otherCollider.name.IndexOf("kostra") > -1)
                {
                    // Once mc.mrtvy is true, vehicle parts are no longer torn off or pushed, but
                    // the spark sound below still plays.
                    if (!mc.mrtvy)
                    {
                        // This vector points from the part toward this object. It is negated when
                        // applied, so the part is pushed away at 20 units/s.
                        Vector2 dir = (Vector2)(transform.position - contact.otherCollider.transform.position).normalized;
                        // A part with napatie_bike is flagged to tear its wheel off. The
                        // parent-name checks that follow run independently: each match sets
                        // odpadni and calls that vehicle's vysadni_z_biku.
                        if (contact.otherCollider.GetComponent<napatie_bike>() != null)
                        {
                            contact.otherCollider.GetComponent<napatie_bike>().odtrhni_koleso = true;
                        }

                        //val do spredu
                        if (contact.otherCollider.transform.parent.name.IndexOf("segway") > -1)
                        {
                            print("motorovka a koleso pri segway");
                            mc.odpadni = true;
                            contact.otherCollider.transform.parent.GetComponent<segway_skript>().vysadni_z_biku();
                        }
                        if (contact.otherCollider.transform.parent.name.IndexOf("cart") > -1)
                        {
                            print("motorovka a koleso pri cart");
                            mc.odpadni = true;
                            contact.otherCollider.transform.parent.GetComponent<cart_skript>().vysadni_z_biku();
                        }
                        if (contact.otherCollider.transform.parent.name.IndexOf("pogo") > -1)
                        {
                            print("motorovka a koleso pri pogo");
                            mc.odpadni = true;
                            contact.otherCollider.transform.parent.GetComponent<pogo_skript>().vysadni_z_biku();
                        }

                        contact.otherCollider.GetComponent<Rigidbody>().velocity = dir * -20;
                    }
                    ps.zahraj("pila_iskra");
                    // Each bike-part contact plays the spark sound, and a separate LeanTween call
                    // stops it 0.6 s later, regardless of the 1.2 s body-hit timer.
                    LeanTween.delayedCall(0.6f, () => { ps.zastav("pila_iskra"); });
                }
            }
            //-----------------------------------
        }
    }
}
