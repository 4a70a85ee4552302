/*
 * Handles a sticking projectile like sip_skript but with no thrust; it only despawns beyond 50
 * units from the ragdoll. On hitting a qualifying limb it damages it, shows blood, parents itself
 * to the limb and drops its physics. Unlike sip_skript, it also skips heads, draws 500 orders
 * behind the limb and leaves the projectile counter unchanged. spusti_krvacanie decides whether
 * the spray child and the bone and spray sounds play.
 */
using UnityEngine;

public class sklo_sip_skript : MonoBehaviour {
	
	Rigidbody rb;
	public float sila=34;
	GameObject panko;
	public bool do_poklaku=true;
	move_controller_script mcs;
	bool zvuk_vystrelenia_zaznel;
	public bool spusti_krvacanie=true;
	PlaySound ps;
	
	void Start()
	{
		rb=GetComponent<Rigidbody>();
		panko=GameObject.Find("ragdoll_panko");
		mcs= panko.GetComponent<move_controller_script>();
		ps=GameObject.Find("head/gramec").GetComponent<PlaySound>();
	}
	


	/// <summary>
	/// Checked every frame; beyond 50 units from the ragdoll the projectile destroys itself.
	/// </summary>
	void Update () 
	{
		if (!gameObject.activeSelf)
			return;

		if (Vector3.Distance (panko.transform.position,transform.position)>50)
			Destroy (gameObject);
	} 
	
	void OnTriggerEnter(Collider other)
	{
		if (!gameObject.activeSelf)
			return;
		
		if (other.tag=="koncatina" || other.name.IndexOf("zastav_sip")>-1 ){
			// Names containing head are excluded too, on top of arm, hand and foot.
			if (other.name.IndexOf("arm")==-1 && other.name.IndexOf("hand")==-1 && other.name.IndexOf("foot")==-1 && other.name.IndexOf("head")==-1){
				mcs.do_poklaku=do_poklaku;
				if (other.gameObject.GetComponent<napatie_skript>()!=null)
				{
					other.gameObject.GetComponent<napatie_skript>().zivot-=sila;
				}

				if (other.gameObject.name=="torso")
				{
					// Torso hits also drain the shared torso health: with the default sila 34 that
					// is 22.44.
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
				
				transform.parent =other.transform;
				

				gameObject.GetComponent<Renderer>().sortingLayerName=other.gameObject.GetComponent<Renderer>().sortingLayerName;
			    // An order 500 below the limb keeps the projectile drawn behind it.
			    gameObject.GetComponent<Renderer>().sortingOrder=other.gameObject.GetComponent<Renderer>().sortingOrder-500;

				print ("zapichujem sa do : "+other.name);
				print ("other.order:"+other.gameObject.GetComponent<Renderer>().sortingOrder);

				if (other.name.IndexOf("zastav_sip")==-1){
					
					// Limb hits always push the limb with 100 times the projectile velocity and
					// play blood and hurt sounds. The spray effects follow only when
					// spusti_krvacanie is set.
					other.GetComponent<Rigidbody>().AddForce(rb.velocity*100);
					mcs.zahraj_blood ();
					mcs.zahraj_hurt ();
					if (spusti_krvacanie)
					{
						transform.Find("striekacka").gameObject.SetActive(true);
						mcs.zahraj_kost ();
						mcs.zahraj_striekanie ();
					}	
				}
				else
				{
					LeanTween.rotateZ(gameObject,_moje.uhol_inspector(gameObject).z+Random.Range(-10,10),0);
				}
				
				
				
				
				// Without its Rigidbody and BoxCollider, the projectile stops moving and stops
				// reporting hits through that collider, staying fixed to the limb.
				Destroy (GetComponent<Rigidbody>());
				Destroy (GetComponent<BoxCollider>());
				Destroy (GetComponent<sip_skript>());
				
				
				
			}
		}
		
		
		
		
	    
}
}
