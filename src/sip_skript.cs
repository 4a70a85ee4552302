/*
 * Drives a projectile that sticks into the first qualifying limb of the ragdoll_panko ragdoll that
 * it touches. FixedUpdate plays the launch sound once and pushes the projectile along its local
 * negative x axis while its speed is below 15. It removes the projectile beyond 50 units from the
 * ragdoll. On a hit it damages the limb, shows blood children, parents itself to the limb and
 * draws behind it. It then strips its own physics and this script so it stays embedded.
 */
using UnityEngine;

public class sip_skript : MonoBehaviour {

	Rigidbody rb;
	/// <summary>
	/// Force added per physics step. Start lowers it to 40 when a child named sekera exists.
	/// </summary>
	float rychlost_sipu=100;
	public float sila=34;
	GameObject panko;
	public bool do_poklaku=true;
	move_controller_script mcs;
	bool zvuk_vystrelenia_zaznel;
	PlaySound ps;
	

	void Start()
	{
		rb=GetComponent<Rigidbody>();
		panko=GameObject.Find("ragdoll_panko");
		mcs= panko.GetComponent<move_controller_script>();
		// Start finds these scene objects by name, so the ragdoll and head/gramec must exist when
		// the projectile spawns.
		ps=GameObject.Find("head/gramec").GetComponent<PlaySound>();

		if (transform.Find("sekera")!=null)
		{
			rychlost_sipu=40;	
		}
	}

	void FixedUpdate () 
	{
		if (!gameObject.activeSelf)
			return;

		if (!zvuk_vystrelenia_zaznel)
		{
			zvuk_vystrelenia_zaznel=true;
			ps.zahraj_shot("arrow01");
		}

		// Thrust is applied only while speed is below 15, so the projectile accelerates up to
		// about that speed instead of without limit.
		if (rb.velocity.magnitude<15)
		rb.AddRelativeForce (Vector3.right*-1*rychlost_sipu);

		if (Vector3.Distance (panko.transform.position,transform.position)>50)
		Destroy (gameObject);
	} 

	void OnTriggerEnter(Collider other)
	{
		if (!gameObject.activeSelf)
			return;

		// Accepts objects tagged koncatina or named with zastav_sip. Names containing arm, hand or
		// foot are then rejected, so those parts are passed through.
		if (other.tag=="koncatina" || other.name.IndexOf("zastav_sip")>-1 ){
			if (other.name.IndexOf("arm")==-1 && other.name.IndexOf("hand")==-1 && other.name.IndexOf("foot")==-1){
				mcs.do_poklaku=do_poklaku;


				if (other.gameObject.GetComponent<napatie_skript>()!=null)
				{
					other.gameObject.GetComponent<napatie_skript>().zivot-=sila;
				}
				if (other.gameObject.name=="torso")
				{
					// A torso hit also drains the ragdoll's shared torso health by two thirds of
					// sila: with the default 34 that is 34 * 0.66 = 22.44.
					mcs.torso_zivot-=sila*0.66f;
				}


				//---------krv prva
				if (other.transform.Find ("krv")!=null) {
					other.transform.Find ("krv").gameObject.SetActive (true);
				}
				if (other.transform.Find ("krv01")!=null) {
					other.transform.Find ("krv01").gameObject.SetActive (true);
				}
				if (other.transform.Find ("krv_torso")!=null && other.name!="front_leg_upper")
				{
					other.transform.Find ("krv_torso").gameObject.SetActive (true);
				}

				// Parenting to the hit collider makes the projectile follow that limb from now on.
				transform.parent =other.transform;

				print ("other.name: "+other.name);


				gameObject.GetComponent<Renderer>().sortingLayerName=other.gameObject.GetComponent<Renderer>().sortingLayerName;
				// Uses the limb's sorting layer with an order 1000 lower, so the projectile draws
				// behind the limb.
				gameObject.GetComponent<Renderer>().sortingOrder=other.gameObject.GetComponent<Renderer>().sortingOrder-1000;

			    // Only limb hits count the projectile, push the limb with 100 times the projectile
			    // velocity and play blood, hurt, bone and spray effects. zastav_sip stoppers just
			    // get a random integer tilt from -10 to 9 degrees.
			    if (other.name.IndexOf("zastav_sip")==-1){

					flusatko_skript.pocet_sipov++;

					other.GetComponent<Rigidbody>().AddForce(rb.velocity*100);
					transform.Find("striekacka").gameObject.SetActive(true);
					mcs.odpadni=true;
					mcs.zahraj_blood ();
					mcs.zahraj_hurt ();
					mcs.zahraj_kost ();
					mcs.zahraj_striekanie ();
				}
				else
				{
				  LeanTween.rotateZ(gameObject,_moje.uhol_inspector(gameObject).z+Random.Range(-10,10),0);
				}


				if (GetComponent<ConstantForce>()!=null){
					Destroy (GetComponent<ConstantForce>());
				}

				// Removing the physics components and this script ends further movement and hits,
				// leaving the projectile as a static child of the limb.
				Destroy (GetComponent<Rigidbody>());
				Destroy (GetComponent<BoxCollider>());
				Destroy (GetComponent<sip_skript>());


			
			}
		}
				
		



	}
}
