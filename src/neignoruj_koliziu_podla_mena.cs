/*
 * Half a second into play, stops this object's collider from colliding with every collider in the
 * scene, then restores collision only with those whose names begin with a listed prefix.
 */
using UnityEngine;

public class neignoruj_koliziu_podla_mena : MonoBehaviour {

	[Tooltip("NEignorovanie kolizie medzi 2 objektami- ostatne bude ignorovane!!!!!")]
	public string[] zaciatky_mien;
	private float casik;
	private bool aplikovane;

	void FixedUpdate()
	{
		casik += Time.deltaTime;
		if (casik > 0.5f && !aplikovane)
		{
			aplikovane = true;
			zapni_neignoraciu ();
		}
	}

	void zapni_neignoraciu()
	{
		if (zaciatky_mien.Length > 0) {
			Collider[] cols = FindObjectsOfType (typeof(Collider)) as Collider[];
			foreach (Collider col in cols) {
				Physics.IgnoreCollision (col, GetComponent<Collider> ());
			}
			foreach (string zaciatok_mena in zaciatky_mien) {
				foreach (Collider col in cols) {
					// IndexOf equal to 0 means the name starts with the prefix.
					if (col.name.IndexOf (zaciatok_mena) == 0) {
						Physics.IgnoreCollision (col, GetComponent<Collider> (), false);
					}
				}	
			}
		}
	}
}
