/*
 * Sets chytenie_sa on request and forwards step-sound requests to the move_controller_script of
 * ragdoll_panko, found once in Start.
 */
using UnityEngine;

public class pankoControllerScript : MonoBehaviour {

    public bool prisavka_predna, prisavka_zadna, chytenie_sa;
	private  GameObject panko;
	// Use this for initialization
	void Start () {
		panko = GameObject.Find ("ragdoll_panko");
	}

    void chyt_sa()
    {
        chytenie_sa= true;
    }

	void zahraj_zvuk_kroku()
	{
		panko.GetComponent<move_controller_script> ().zahraj_zvuk_kroku ();
	}
}
