using UnityEngine;

public class tlakovka_skript : MonoBehaviour {

	public float sila = 50;
	[Tooltip("trvanie tlakovej vlny v sekundach")]
	public float trvanie = 0.2f; 

	// Use this for initialization
	void Start () {

		move_controller_script.pocet_vybuchov++;
	}
	
	// Update is called once per frame
	void Update () {
		
		trvanie -= Time.deltaTime;
		if (trvanie <= 0)
		{
			Destroy(transform.gameObject);
		}
	}

	private void OnTriggerEnter(Collider other) {
	
		// Only bodies with a non-kinematic Rigidbody are pushed; static objects are ignored.
		if (other.transform.GetComponent<Rigidbody>() == null || other.transform.GetComponent<Rigidbody>().isKinematic) { return; }

		Vector2 bod_v_strede_objektu = new Vector2(transform.position.x, transform.position.y);
		Vector2 poloha_enemy = new Vector2((other.transform.GetComponent<Rigidbody>().position.x), (other.transform.GetComponent<Rigidbody>().position.y));
		// The wave radius is half the sphere collider's world width.
		float v = GetComponent<SphereCollider>().bounds.size.x / 2;
		Rigidbody rigidbody=other.transform.GetComponent<Rigidbody> ();

		
		//smer v ktorom sa budu rozlietat objekty
		Vector2 smer = (poloha_enemy - bod_v_strede_objektu).normalized;
		//vzdialenost objektu od stredu tlakovej vlny
		float distance = Vector2.Distance(bod_v_strede_objektu, poloha_enemy);
		//cim blizsie je objekt k stredu vlny, tym vacsia sila na neho posobi
		float p = Mathf.Clamp01((v - distance) / v);
		// The force falls off linearly, e.g. radius 2 at distance 0.5 gives 0.75 * sila; a body
		// whose centre lies beyond the radius gets none.
		p *= sila;
		Vector2 force=smer*p;

		// Mines go off even when they are skipped for the push below, so blasts chain.
		if (other.name.IndexOf("mimi") > -1 && other.GetComponent<kolizia_mina>() != null) { other.GetComponent<kolizia_mina>().mina_vybuch(); }
		if (other.name.IndexOf("predmet_na_ktory_neposobi_tlakovka") > -1 || other.name.IndexOf("crepina") > -1) { return; }
		if (other.isTrigger) { return; }
		// A limb hit by the wave has its health set to zero.
		if (other.tag == "koncatina" && other.GetComponent<napatie_skript>() != null) { other.GetComponent<napatie_skript>().zivot = 0; } 

	//----------------samotny posun--------------------------------------

		Vector2 vysledna_sila = force/25;
		// Velocity is set directly rather than adding force, so the body's earlier motion is
		// replaced, not added to.
		rigidbody.velocity = (vysledna_sila);
	}
}
