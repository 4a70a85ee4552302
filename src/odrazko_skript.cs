/*
 * Reverses the constant force of whatever collides with this object, flipping its push direction
 * on each hit.
 */
using UnityEngine;

public class odrazko_skript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision collision) {
		print ("kolizia");
		if (collision.collider.GetComponent<ConstantForce> () != null) {
			collision.collider.GetComponent<ConstantForce> ().force *= -1;
		}
	}
}
