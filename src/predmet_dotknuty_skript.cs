/*
 * Tracks a delicate object that belongs to one sublevel. A collision with a "koncatina"-tagged
 * object sets doslo_ku_dotyku to 1. Entering a ciel_skript trigger sets predmet_v_cieli. Both are
 * static, so they are shared by every instance.
 */
using UnityEngine;

public class predmet_dotknuty_skript : MonoBehaviour
{
    /*
    -1 : neaktivny
    0 : default
    1 : doslo_k_dotyku
    */
    public static int doslo_ku_dotyku = -1;

    public static bool predmet_v_cieli;
    [HideInInspector]
    public int podlevelka = 0;
    public int plati_pre_podlevelku = 1;

    void Start()
    {
        // When this returns, podlevelka stays 0, so the handlers below act only if
        // plati_pre_podlevelku is 0.
        if (_menu.whole_stage_level != 0)
        {
            // delikatny predmet je uz neaktivny po dosiahnuti celeho stage
            return;
        }

        // The object removes itself in any sublevel it does not belong to.
        podlevelka = vytvor_panka_skript.ppp;

        if (podlevelka != plati_pre_podlevelku)
        {
            Destroy(gameObject); return;
        }



        // The statics are reset only while _game.cas_hry is below 2; a later Start leaves them
        // unchanged.
        if (_game.cas_hry < 2)
        {

            doslo_ku_dotyku = -1;
            predmet_v_cieli = false;
            
            // Reaching here requires the sublevels to match, so doslo_ku_dotyku ends at 0.
            if (podlevelka == plati_pre_podlevelku)
            {
                doslo_ku_dotyku = 0;
            }
            
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "koncatina" && podlevelka == plati_pre_podlevelku)
        {
            doslo_ku_dotyku = 1;
            print("<color=white>doslo k dotyku</color>");
            if (GetComponent<HingeJoint>() != null)
            {
                // Fruit objects whose names contain jablko, banan or hruska lose their HingeJoint
                // on touch, so the joint no longer holds them.
                if (name.IndexOf("jablko") > -1 || name.IndexOf("banan") > -1 || name.IndexOf("hruska") > -1)
                {
                    Destroy(GetComponent<HingeJoint>());
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Goal entry is ignored once _game.failed_vybehlo is set.
        if (_game.failed_vybehlo)
        {
            return;
        }
        if (other.GetComponent<ciel_skript>() != null && podlevelka == plati_pre_podlevelku)
        {
            predmet_v_cieli = true;
			print("<color=white>predmet_v_cieli=true;</color>");
        }
    }

}
