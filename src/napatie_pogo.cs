/*
 * Compares, every physics step, the distance between a hinge-jointed pogo part and its connected
 * body with the distance recorded when the check became active. A non-wheel part more than three
 * times its baseline away, at least a second after the baseline, makes the rider dismount and
 * fall. A wheel past 1.2 times its baseline dismounts any occupied rider, marks the pogo broken,
 * destroys the joint and disables itself.
 */
using UnityEngine;
using System;

public class napatie_pogo : MonoBehaviour {

	Joint klb;
	float vzd;
	float vzd_povod;
	float napatie;
	Rigidbody rb;
	Rigidbody connected_rb;
	Transform panko;
	move_controller_script mc;
	bool aktivovany;
	pogo_skript bs;
	[HideInInspector]
	public Vector3 povodna_poloha;
	public float cas_nasadnutia;

	void Start ()
	{
		panko = GameObject.Find("ragdoll_panko").transform;
		klb = this.GetComponent<HingeJoint>();
		rb = this.GetComponent<Rigidbody>();

		if(this.name.IndexOf("koleso") > -1)
		{
			bs = this.transform.parent.GetComponent<pogo_skript>();
		}
		else
		{
			bs = this.transform.parent.parent.GetComponent<pogo_skript>();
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

		// The baseline is taken on the first physics step, after Start has found the joint and
		// bodies.
		if(!aktivovany){
			aktivovany = true;
			nastav_hodnoty();
		}

		vzd = Vector3.Distance(connected_rb.position, rb.position);
		napatie = vzd/vzd_povod;
		
		int nap = (int)Mathf.Abs(napatie*1000);
		// 3000 means the part sits three times its baseline distance away, so a ratio of 3.2 gives
		// 3200.
		if(this.name.IndexOf("koleso") == -1 && nap > 3000 && (Time.time > cas_nasadnutia+1))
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
			if(nap > 1200*oslabenie_miery)
			{
				// Wheels stay intact during the first two seconds of the level, whatever the
				// stretch.
				if(Time.timeSinceLevelLoad > 2)
				{
					print(this.name+" napo:   " + nap);
					
					if(bs.obsadeny)
					{
						bs.vysadni_z_biku();
						mc.odpadni = true;
					}
					bs.bike_rozbity = true;

					Destroy(klb);
					this.enabled = false;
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
