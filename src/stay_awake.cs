/*
 * Wakes this object's Rigidbody whenever physics puts it to sleep, keeping it simulated every
 * step.
 */
using UnityEngine;

public class stay_awake : MonoBehaviour {
	Rigidbody rb;
	void Start () 
	{
		rb =GetComponent<Rigidbody>();
	}

	void FixedUpdate () 
	{
		if (rb.IsSleeping ())
		rb.WakeUp ();
	}
}
