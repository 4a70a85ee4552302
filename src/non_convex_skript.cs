/*
 * Holds the rigidbody kinematic for the first 0.3 seconds, then restores its original setting and
 * makes the mesh collider convex with the chosen trigger flag. It can also copy the mesh to the
 * parent's collider, then deactivate itself or just its own collider.
 */
using UnityEngine;

public class non_convex_skript : MonoBehaviour {
	public bool is_trigger;
	public bool odovzdaj_mesh_otcovi;
	public bool syn_zapnuty;
	private float casik;
	private bool aplikovane;
	private bool is_kinematic;
	// Use this for initialization

	void Awake()
	{
		if (GetComponent<Rigidbody> () != null) {
			// Remember the original flag so Update can restore it.
			is_kinematic = GetComponent<Rigidbody> ().isKinematic;
			GetComponent<Rigidbody> ().isKinematic = true;
		}
	}

	void Update()
	{
		casik += Time.deltaTime;
		if (casik > 0.3f && !aplikovane)
		{
			aplikovane = true;
			if (GetComponent<Rigidbody> () != null) {
				GetComponent<Rigidbody> ().isKinematic = is_kinematic;
			}
			if (GetComponent<MeshCollider> () != null) {
				GetComponent<MeshCollider> ().convex = true;
				GetComponent<MeshCollider> ().isTrigger = is_trigger;
			}
			if (odovzdaj_mesh_otcovi) {
				transform.parent.GetComponent<MeshCollider> ().sharedMesh = transform.GetComponent<MeshCollider> ().sharedMesh;
				if (syn_zapnuty == false) {
					gameObject.SetActive (false);
				} else {
					GetComponent<MeshCollider> ().enabled = false;
				}
			}
		}
	}
}
