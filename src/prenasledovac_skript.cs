/*
 * Waits until the ragdoll is within 2 units on x, then after oneskorenie seconds makes this body
 * non-kinematic. From then on it applies torque about z, with the sign set by which side of the
 * ragdoll it is on.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class prenasledovac_skript : MonoBehaviour {

    public float rychlost = 50;
    Transform panko;
    public float oneskorenie;
    bool aktivny;
	// Use this for initialization
	void Start () {
        panko = GameObject.Find("panko/ragdoll_panko").transform;
	}
	
	void FixedUpdate () {

        if (Mathf.Abs(panko.position.x - transform.position.x) < 2)
        {
            // While in range and not yet active, a delayed call is scheduled every physics step;
            // each call sets the same state.
            if (!aktivny)
                LeanTween.delayedCall(oneskorenie, () => { aktivny = true; GetComponent<Rigidbody>().isKinematic = false; });
        }

        if (aktivny)
        {
            // +1 when this body is right of the ragdoll and -1 when left, so the torque reverses
            // as the body passes it.
            float smer = Mathf.Sign(transform.position.x - panko.position.x);
            GetComponent<Rigidbody>().AddTorque(Vector3.forward * rychlost * smer);
        }
	}
}
