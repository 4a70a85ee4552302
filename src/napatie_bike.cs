/*
 * Watches how far a hinge-jointed bike part has drifted from its connected body, relative to a
 * baseline distance. The first FixedUpdate records that baseline through nastav_hodnoty, and
 * enabling the component again records it anew. Overstretched parts not named koleso make the
 * rider dismount and fall. Wheels lose their joint and stop being checked when overstretched or
 * when flagged with odtrhni_koleso.
 */
using UnityEngine;
using System;

public class napatie_bike : MonoBehaviour {

	Joint klb;
	float vzd;
	float vzd_povod;
	float napatie;
	Rigidbody rb;
	Rigidbody connected_rb;
	Transform panko;
	move_controller_script mc;
	bool aktivovany;
	bike_skript bs;
	[HideInInspector]
	public Vector3 povodna_poloha;
	public float cas_nasadnutia;
	public bool odtrhni_koleso;

	void Start ()
	{
		panko = GameObject.Find("ragdoll_panko").transform;
		klb = this.GetComponent<HingeJoint>();
		rb = this.GetComponent<Rigidbody>();

		if(this.name.IndexOf("koleso") > -1)
		{
			bs = this.transform.parent.GetComponent<bike_skript>();
		}
		else
		{
			bs = this.transform.parent.parent.GetComponent<bike_skript>();
		}
		povodna_poloha = this.transform.localPosition;
	}

	void OnEnable ()
	{
		nastav_hodnoty();
	}
	
	void FixedUpdate ()
	{
		if(klb == null)
		{
			return;
		}

		if(!aktivovany){
			aktivovany = true;
			nastav_hodnoty();
		}

		vzd = Vector3.Distance(connected_rb.position, rb.position);
		napatie = vzd/vzd_povod;
		
		// The stretch ratio is kept in thousandths and truncated: a baseline of 0.5 and a current
		// distance of 0.65 give 1300.
		int nap = (int)Mathf.Abs(napatie*1000);
		if(this.name.IndexOf("koleso") == -1 && nap > 7000 && (Time.time > cas_nasadnutia+1))
		{
			print(this.name+" napo:   " + nap);
			bs.vysadni_z_biku();
			mc.odpadni = true;
		}

		float oslabenie_miery = 1;
		if(mc.mrtvy)
		{
			oslabenie_miery = 0.85f;
		}

		if(this.name.IndexOf("koleso") > -1)
		{
			// Wheels break above 1200, or above 1020 once mc.mrtvy is set.
			if(nap > 1200*oslabenie_miery || odtrhni_koleso)
			{
				if(Time.timeSinceLevelLoad > 2)
				{
					print(this.name+" napo:   " + nap);
					
					// A forced break leaves the rider seated, and the flag is cleared so it fires
					// once.
					if(bs.obsadeny && !odtrhni_koleso)
					{
						bs.vysadni_z_biku();
						mc.odpadni = true;
					}

					Destroy(klb);
					this.enabled = false;
					odtrhni_koleso = false;
					return;
				}
			}
		}
	}

	void nastav_hodnoty ()
	{
		if(aktivovany)
		{
			if(klb != null)
			{
				cas_nasadnutia = Time.time;
				
				connected_rb = klb.connectedBody;
				mc = panko.GetComponent<move_controller_script>();
				vzd_povod = Vector3.Distance(connected_rb.position, rb.position);
			}
		}
	}
}
