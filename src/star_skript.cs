/*
 * Runs a collectible star. The first limb to touch it counts it in well_done_skript.pocet_hviezd,
 * knocks it up and away in the facing direction and plays a sound. Once it nearly stops or 4
 * seconds pass, hviezda_objekt_odid removes its physics and shrinks it. FixedUpdate then glides it
 * toward the UI slot for its number, scales it to zero and lights that slot's image and particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class star_skript : MonoBehaviour {

	bool hviezda_chytena;
	bool nasledovanie;
	
	Rigidbody rb;
	bool animacia_ukoncena;
	Transform target;
	Transform target1;
	Transform target2;
	Transform target3;
	/// <summary>
	/// Order in which this star was caught. A value of 3 or more goes to the third slot.
	/// </summary>
	int  cislo_hviezdy;
	PlaySound ps;
	float cas;

	void Start () 
	{
		rb =GetComponent<Rigidbody>();
		target1 =GameObject.Find("hviezdicky").transform.Find("h1/particles").transform;
		target2 =GameObject.Find("hviezdicky").transform.Find("h2/particles").transform;
		target3 =GameObject.Find("hviezdicky").transform.Find("h3/particles").transform;
		ps=GameObject.Find("Canvas/gramec").GetComponent<PlaySound>();

	}
	

	void FixedUpdate () 
	{

		if (hviezda_chytena)
		{
			// Counts seconds since the catch, giving the 4 second fallback when the star never
			// slows below 0.2.
			cas+=Time.deltaTime;
		}


		// rb reads as null once hviezda_objekt_odid has destroyed the Rigidbody, which stops this
		// check from firing again.
		if ( hviezda_chytena && rb!=null)
		{
			if (rb.velocity.magnitude<0.2f || cas>4f)
			{
				hviezda_objekt_odid(); 
			}
		}


		if (nasledovanie && !animacia_ukoncena)
		{
		    if (cislo_hviezdy==1)
			{
				target=target1;
			}
			if (cislo_hviezdy==2)
			{
				target=target2;
			}
			if (cislo_hviezdy>=3)
			{
				target=target3;
			}


		   // Each step moves a fraction deltaTime*8 of the remaining gap, 16% at the default 0.02
		   // step. The star eases in and never lands exactly, so the 0.75 threshold ends the
		   // glide.
		   transform.position= Vector3.Lerp(transform.position, target.position,Time.deltaTime*8);
			if (Vector2.Distance(transform.position,target.position)<0.75f )
			{
				animacia_ukoncena=true;
				LeanTween.scale(gameObject,Vector3.zero,0.25f).setOnComplete(()=>{
					ukaz_hviezdu_canvas();
				});
			}
		 
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		// No catches once the level has ended in success or failure.
		if (_game.well_done_vybehlo || _game.failed_vybehlo)
			return;

		if (other.tag=="koncatina" && !hviezda_chytena)
			{
			hviezda_chytena=true;
			well_done_skript.pocet_hviezd++;
			cislo_hviezdy=well_done_skript.pocet_hviezd;

			// Becomes a solid, physics-driven body so it can be knocked away. Collision with the
			// catching limb is ignored below so they do not hit again.
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<Collider>().isTrigger=false;
			
			transform.Find("hovering_star").GetComponent<Animation>().wrapMode=WrapMode.Once;
			if (move_controller_script.facing_right)
			{
				rb.velocity=new Vector3(5,5,0f);
			}
			else
			{
				rb.velocity=new Vector3(-5,5,0f);
			}

			ps.zahraj_shot("positivewin");


			Physics.IgnoreCollision(other, GetComponent<Rigidbody>().GetComponent<Collider>());

			}
	}

	void hviezda_objekt_odid()
	{
		Destroy(GetComponent<Rigidbody>());
		Destroy(GetComponent<Collider>());
		// Shrinks at once to 0.7, and the glide toward the slot starts on the next step.
		LeanTween.scale(gameObject,Vector3.one * 0.7f,0);
		nasledovanie=true;
	}
	void ukaz_hviezdu_canvas(){
		print("well_done_skript.pocet_hviezd: "+well_done_skript.pocet_hviezd);

		if (cislo_hviezdy==1)
		{
		   target1.parent.gameObject.GetComponent<Image>().enabled=true;
		   target1.gameObject.SetActive(true);
		}

		if (cislo_hviezdy==2)
		{
		   target2.parent.gameObject.GetComponent<Image>().enabled=true;
		   target2.gameObject.SetActive(true);
		}


		if (cislo_hviezdy>=3)
		{
		   target3.parent.gameObject.GetComponent<Image>().enabled=true;
		   target3.gameObject.SetActive(true);
		}

		ps.zahraj_shot("star_3");
	}

}
