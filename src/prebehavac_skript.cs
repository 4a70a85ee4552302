/*
 * Counts how often the torso crosses fully through this trigger from one side to the other. Once
 * the count reaches nutny_pocet_prebehnuti, it sets the static flag prebehnutie_vykonane.
 */
using UnityEngine;

public class prebehavac_skript : MonoBehaviour {
    public static bool prebehnutie_vykonane = false;
    int pocet_prebehnuti;
    /// <summary>
    /// 0 until the first entry; 1 means the torso came from the left and must exit right, -1 the
    /// reverse.
    /// </summary>
    int smer;
    public int nutny_pocet_prebehnuti = 2;
	// Use this for initialization
	void Start () {
        pocet_prebehnuti = 0;
        // Static values outlive scene loads, so the flag is cleared here.
        prebehavac_skript.prebehnutie_vykonane = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "torso" && smer == 0)
        {
            urci_smer(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        
        if (other.name == "torso")
        {
            // The product is positive only when the exit is on the expected side. For example,
            // with smer 1, torso x 5 and trigger x 3, the product is 2, so the crossing counts and
            // smer becomes -1. Backing out the way it came gives a negative product and counts
            // nothing.
            if (smer * (other.transform.position.x - transform.position.x) > 0)
            {
                pocet_prebehnuti++;
                urci_smer(other);
            }

            if (pocet_prebehnuti >= nutny_pocet_prebehnuti)
            {
                prebehavac_skript.prebehnutie_vykonane = true;
                print("<color=green> prebehnutie_vykonane </color>");
            }
        }
        
    }

    void urci_smer(Collider other)
    {
        if (other.transform.position.x < transform.position.x)
        {
            smer = 1;
        }
        else
        {
            smer = -1;
        }
    }
}
