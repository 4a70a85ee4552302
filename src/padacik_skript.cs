/*
 * Makes this object's mesh collider a convex trigger on the first frame. When an object named
 * torso enters while the facing direction matches the z rotation, it sets the controller's odpadni
 * flag, limits the ragdoll's rigidbody to motion in the XY plane, and throws and spins it. The
 * trigger re-arms one second after torso leaves.
 */
using UnityEngine;

public class padacik_skript : MonoBehaviour {

	private bool trigger_nastaveny;
	private GameObject panko;
	private move_controller_script mcs;
	private bool zapnute = true;
	public Vector2 sila_odhodenia;
	public float sila_rotacie;

	void Start()
	{
		panko = GameObject.Find ("panko/ragdoll_panko");
		mcs = panko.GetComponent<move_controller_script> ();
	}
	
	void Update()
	{
		if (trigger_nastaveny == false) {
			GetComponent<MeshCollider> ().convex = true;
			GetComponent<MeshCollider> ().isTrigger = true;
			trigger_nastaveny = true;
		}
	}
	void OnTriggerEnter (Collider other)
	{
		if (zapnute)
		{
			if (other.name == "torso") {
				// && binds tighter than ||, so a z of 90 fires regardless of facing, a z of 0
				// needs facing right and a z of 180 needs facing left.
				if (move_controller_script.facing_right == true && transform.rotation.eulerAngles.z == 0 || (move_controller_script.facing_right == false && transform.rotation.eulerAngles.z == 180 || transform.rotation.eulerAngles.z == 90)) {
					print ("dotyk_padacika");
					zapnute = false;
					mcs.odpadni = true;
					panko.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					panko.GetComponent<Rigidbody> ().AddForce (sila_odhodenia);
					panko.GetComponent<Rigidbody>().angularVelocity=new Vector3 (0,0,sila_rotacie);
					other.GetComponent<Rigidbody> ().angularVelocity=new Vector3 (0,0,sila_rotacie);
				}
				if (transform.rotation.eulerAngles.z != 0 && transform.rotation.eulerAngles.z != 180 && transform.rotation.eulerAngles.z != 90) {
					Debug.LogError ("POZOR!!! padacik moze mat iba uhly: 0, 180, 90, a ma:" + transform.rotation.eulerAngles.z);
				}
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.name == "torso") {
			LeanTween.delayedCall (1, () => {
				zapnute = true;
			});
		}
	
		}
}
