/*
 * Waits until the ragdoll comes within min_vzd of this object, measured on x alone or in 2D. After
 * oneskorenie seconds it enables whichever of piest_skript and rotor_skript are present and plays
 * an Animation if there is one. zapnute makes the trigger fire once.
 */
using UnityEngine;

public class spustac_skript : MonoBehaviour {

	GameObject panko;
	public float oneskorenie;
	bool zapnute;
	float vzdialenost;
	public float min_vzd=5;
	public bool iba_x=true;
	// Use this for initialization
	void Start () 
	{
	    panko =GameObject.Find("ragdoll_panko");
	}
	void FixedUpdate () 
	{
		if (zapnute)
			return;

		if (iba_x)
		{
			vzdialenost=Mathf.Abs(transform.position.x-panko.transform.position.x);
		}
		else
		{
			vzdialenost=Vector2.Distance(transform.position, panko.transform.position);
		}

	    // The test is strict: with the default 5, a distance of exactly 5 does not trigger.
	    if ( vzdialenost <min_vzd)
		{
			print("znicene = true");
			zapnute=true;
			LeanTween.delayedCall(oneskorenie, () =>
			{
				spusti_skript();
			});
			
		}
	}

	void spusti_skript()
	{
		print ("spusti_skript().........................................");
		if (gameObject.GetComponent<piest_skript>()!=null)
		{
			gameObject.GetComponent<piest_skript>().enabled=true;
		}

		if (gameObject.GetComponent<rotor_skript>()!=null)
		{
			// The rotor's Rigidbody is made non-kinematic so physics can move it once the script
			// runs.
			gameObject.GetComponent<Rigidbody>().isKinematic=false;
			gameObject.GetComponent<rotor_skript>().enabled=true;
		}

		if (gameObject.GetComponent<Animation>()!=null)
		{
			gameObject.GetComponent<Animation>().Play();
		}
	}
}
