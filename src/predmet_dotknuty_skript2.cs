/*
 * Tracks whether an object with the "koncatina" tag has touched this delicate object in the
 * sublevel it belongs to. The result goes in its own static doslo_ku_dotyku: -1 means inactive, 0
 * untouched, 1 touched.
 */
using UnityEngine;

public class predmet_dotknuty_skript2 : MonoBehaviour
{
	/*
    -1 : neaktivny
    0 : default
    1 : doslo_k_dotyku
    */
    public static int doslo_ku_dotyku = -1;

    [HideInInspector]
    public int podlevelka = 0;
    public int plati_pre_podlevelku = 1;

    void Start()
    {
        // When this returns, podlevelka stays 0, so OnCollisionEnter acts only if
        // plati_pre_podlevelku is 0.
        if (_menu.whole_stage_level != 0)
        {
            // delikatny predmet je uz neaktivny po dosiahnuti celeho stage
            return;
        }

        // The object is destroyed in any sublevel other than plati_pre_podlevelku.
        podlevelka = vytvor_panka_skript.ppp;

        if (podlevelka != plati_pre_podlevelku)
        {
            Destroy(gameObject); return;
        }



        // The static is reset only early in the game time, so later Start calls keep earlier
        // values.
        if (_game.cas_hry < 2)
        {
            doslo_ku_dotyku = -1;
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
                // Named fruits are released from their HingeJoint on touch.
                if (name.IndexOf("jablko") > -1 || name.IndexOf("banan") > -1 || name.IndexOf("hruska") > -1)
                {
                    Destroy(GetComponent<HingeJoint>());
                }
            }
        }
    }

}
