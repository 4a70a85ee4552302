/*
 * Picks one of the assigned sprites at start and puts it on this object's SpriteRenderer, printing
 * an error when none are assigned.
 */
using UnityEngine;

public class sprite_nahoda : MonoBehaviour {
    public Sprite[] obrazky;

    // Use this for initialization
    void Start ()
    {

        if (obrazky.Length > 0)
        {
            // The last index is passed to _moje.random_range as the upper bound.
            int rnd = _moje.random_range(0,obrazky.Length-1);
            (GetComponent<SpriteRenderer>()).sprite = obrazky[rnd];
            

           

        }
        else
        {
            print("CHYBA !!!  nemas priradene ziadne obrazky!!!");
        }
    }
	
	
}
