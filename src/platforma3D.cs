using UnityEngine;

public class platforma3D : MonoBehaviour {
	private Rigidbody kostra;
	private Collider coll;
	// Use this for initialization
	void Start () {
		kostra = GameObject.Find ("pogo01/koleso02").GetComponent<Rigidbody> ();
		coll = GetComponent<Collider> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// The platform lets the wheel pass through while it moves up at 0.2 or more and becomes
		// solid otherwise, giving one-way behaviour.
		if (kostra.velocity.y >= 0.2f) {
			coll.isTrigger = true;
		} else {
			coll.isTrigger = false;
		}


	}
}
