/*
 * Rebuilds a saved level from the entries in save_load.vars half a second after Start. Each entry
 * either clones a scene template named after it under editacia, or spawns the panko prefab that
 * the main camera then follows. After the loop, several passes over every mys_detektor under
 * editacia apply physics settings, group fixed joints and joint components, each reading the
 * per-object vlastnosti_obj data. The last pass strips mys_detektor, vlastnosti_obj and some
 * renderers, so it has to run after the passes that look those components up.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class test_level : MonoBehaviour
{
	/// <summary>
	/// Parent of every cloned template object. Each later pass searches its children, inactive ones
	/// included.
	/// </summary>
	Transform editacia;
	float uhol_joinjt02;

	void Awake()
	{
		GameObject.Find("menu/menu_camera").SetActive(false);
	}

	void Start()
	{
		editacia = GameObject.Find("editacia").transform;
		LeanTween.delayedCall(0.5f, () => { vytvor(); });
	}

	void vytvor()
	{
		// With no loaded entries nothing is built and none of the later passes run.
		if (save_load.vars != null)
		{
			vytvor_level_z_json(save_load.vars);
		}
	}

	public void vytvor_level_z_json(vars[] vars)
	{
		foreach (vars polozka in vars)
		{
			GameObject obj;

			if (polozka.name.IndexOf("hero") == -1)
			{
				// The template must exist in the scene as the entry name plus "_menu", so "box"
				// needs "box_menu". If it is missing, Find returns null and reading .transform
				// throws.
				Transform predloha = GameObject.Find(polozka.name + "_menu").transform;
				obj = Instantiate(predloha.gameObject);
				obj.transform.parent = editacia;
				obj.name = polozka.name;
				// Every template entry resets the background, so the value of the last such entry
				// wins.
				nastav_pozadie(polozka.background);
			}
			else
			{
				// Hero entries are renamed "panko", so none of the name checks below match them.
				// They get a fresh vlastnosti_obj so that the assignment further down has a
				// target.
				obj = Instantiate(Resources.Load("panko", typeof(GameObject)), polozka.position, Quaternion.Euler(Vector3.zero)) as GameObject;
				obj.name = "panko";
				obj.AddComponent<vlastnosti_obj>();
				Camera.main.GetComponent<Awesome2DCamera>().target = obj.transform.Find("ragdoll_panko/head").gameObject;
				Camera.main.GetComponent<Awesome2DCamera>().Start2();
			}

			// These flags match a substring anywhere in the name, so "big_schody2" counts as
			// "schody".
			if (obj.name.IndexOf("schody") > -1) { obj.GetComponent<MeshCollider>().convex = false; }
			if (obj.name.IndexOf("cirkularka") > -1) { obj.GetComponent<motorovka_skript>().enabled = true; }
			if (obj.name.IndexOf("object_motorovka") > -1)
			{
				obj.GetComponent<motorovka2_skript>().enabled = true;
				obj.transform.Find("podmotorovka/zuby_anim").GetComponent<Animator>().enabled = true;
			}
			if (obj.name.IndexOf("smrt0") > -1) { obj.GetComponent<SpriteRenderer>().enabled = false; }
			if (obj.GetComponent<star_skript>() != null) { obj.GetComponent<star_skript>().enabled = true; }
			if (obj.GetComponent<barrel_skript>() != null) { obj.GetComponent<barrel_skript>().enabled = true; }

			// Template clones must already carry vlastnosti_obj, or this line throws.
			obj.GetComponent<vlastnosti_obj>().vars = polozka;
			// This zeroes z on the stored entry itself as well as on the object, keeping every
			// object in the z = 0 plane.
			polozka.position.z = 0;
			obj.transform.position = polozka.position;
			obj.transform.localScale = polozka.scale;
			obj.transform.rotation = Quaternion.Euler(polozka.rotation);

			if (obj.GetComponent<vlastnosti_obj>().ukaz_color && obj.GetComponent<SpriteRenderer>() != null)
			{
				obj.GetComponent<SpriteRenderer>().color = polozka.color;
			}

			// The literal "text" marks an entry with no custom text. Any other value, even an
			// empty string, is shown in the input_txt child, and the sprite and collider are
			// turned off.
			if (polozka.text != "text")
			{
				obj.transform.Find("input_txt").GetComponent<TextMeshPro>().text = polozka.text;
				obj.GetComponent<SpriteRenderer>().enabled = false;
				obj.GetComponent<Collider>().enabled = false;
			}

			// Each vehicle turns off its collider, swaps the "obr" child for its built parts and
			// enables its own script. The segway and pogo variants leave koleso01 untouched.
			if (obj.name.IndexOf("bike01") > -1)
			{
				obj.GetComponent<Collider>().enabled = false;
				obj.transform.Find("obr").gameObject.SetActive(false);
				obj.transform.Find("kostra").gameObject.SetActive(true);
				obj.transform.Find("koleso01").gameObject.SetActive(true);
				obj.transform.Find("koleso02").gameObject.SetActive(true);
				obj.transform.Find("pedale").gameObject.SetActive(true);
				obj.GetComponent<bike_skript>().enabled = true;
			}

			if (obj.name.IndexOf("segway01") > -1)
			{
				obj.GetComponent<Collider>().enabled = false;
				obj.transform.Find("obr").gameObject.SetActive(false);
				obj.transform.Find("kostra").gameObject.SetActive(true);
				obj.transform.Find("koleso02").gameObject.SetActive(true);
				obj.transform.Find("pedale").gameObject.SetActive(true);
				obj.GetComponent<segway_skript>().enabled = true;
			}

			if (obj.name.IndexOf("cart01") > -1)
			{
				obj.GetComponent<Collider>().enabled = false;
				obj.transform.Find("obr").gameObject.SetActive(false);
				obj.transform.Find("kostra").gameObject.SetActive(true);
				obj.transform.Find("koleso01").gameObject.SetActive(true);
				obj.transform.Find("koleso02").gameObject.SetActive(true);
				obj.transform.Find("pedale").gameObject.SetActive(true);
				obj.GetComponent<cart_skript>().enabled = true;
			}

			if (obj.name.IndexOf("pogo01") > -1)
			{
				obj.GetComponent<Collider>().enabled = false;
				obj.transform.Find("obr").gameObject.SetActive(false);
				obj.transform.Find("kostra").gameObject.SetActive(true);
				obj.transform.Find("koleso02").gameObject.SetActive(true);
				obj.transform.Find("pedale").gameObject.SetActive(true);
				obj.GetComponent<pogo_skript>().enabled = true;
			}
		}

		// The order matters. The group and joint passes need mys_detektor and vlastnosti_obj,
		// which vymaz_mys_detektor removes, so that pass must come last.
		nastav_vlastnosti_objektu();
		nastav_groups_pri_vytvoreni_level();
		nastav_connected_body_pre_joint();
		Camera.main.GetComponent<set_cursor>().OnMouseExit();
		vymaz_mys_detektor();
	}

	void vymaz_mys_detektor()
	{
		// Unity's Destroy takes effect at the end of the frame. Objects with a LineRenderer also
		// lose their SpriteRenderer.
		mys_detektor[] detektory = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < detektory.Length; i++)
		{
			Destroy(detektory[i].GetComponent<mys_detektor>());
			if (detektory[i].GetComponent<vlastnosti_obj>() != null)
			{
				Destroy(detektory[i].GetComponent<vlastnosti_obj>());
			}
			if (detektory[i].GetComponent<LineRenderer>() != null)
			{
				Destroy(detektory[i].GetComponent<LineRenderer>());
				Destroy(detektory[i].GetComponent<SpriteRenderer>());
			}
		}
	}

	void nastav_vlastnosti_objektu()
	{
		mys_detektor[] detektory = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < detektory.Length; i++)
		{
			vlastnosti_obj vlastnosti = detektory[i].GetComponent<vlastnosti_obj>();

			if (vlastnosti.ukaz_collide)
			{
				// An object with collide off becomes a trigger, so it no longer blocks other
				// bodies.
				detektory[i].GetComponent<Collider>().isTrigger = !vlastnosti.vars.collide;
			}
			if (detektory[i].GetComponent<Rigidbody>() != null)
			{
				detektory[i].GetComponent<Rigidbody>().isKinematic = vlastnosti.vars.staticc;
			}
			if (vlastnosti.ukaz_density)
			{
				// This assumes that any object flagged with ukaz_density has a Rigidbody.
				detektory[i].GetComponent<Rigidbody>().mass = vlastnosti.vars.density;
			}
			if (vlastnosti.ukaz_soft && vlastnosti.vars.soft)
			{
				detektory[i].gameObject.AddComponent<dobrak_skript>();
			}
		}
	}

	void nastav_connected_body_pre_joint()
	{
		mys_detektor[] detektory = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < detektory.Length; i++)
		{
			vlastnosti_obj vlastnosti = detektory[i].GetComponent<vlastnosti_obj>();
			string meno_obj = vlastnosti.vars.name;

			// Only marker objects whose saved name contains "joint" are wired. Their
			// connected_body_id selects the body.
			if (meno_obj.IndexOf("joint") > -1)
			{
				int id_tela = vlastnosti.vars.connected_body_id;
				mys_detektor telo;

				// The scan compares every detector's saved id. Each match gets its own joint, so
				// duplicate ids give several joints, and no match gives none.
				foreach (mys_detektor kandidat in detektory)
				{
					if (id_tela != kandidat.GetComponent<vlastnosti_obj>().vars.id) { continue; }

					// If the matched object is a child of a Rigidbody, the joint goes on the
					// parent body instead.
					if (kandidat.transform.parent.GetComponent<Rigidbody>() != null)
					{
						telo = kandidat.transform.parent.GetComponent<mys_detektor>();
					}
					else
					{
						telo = kandidat;
					}

					vlastnosti.connected_body = telo.GetComponent<Rigidbody>();

					if (meno_obj.IndexOf("joint01") > -1)
					{
						// The hinge sits on the body with no connected body, so it pins the body
						// to the world. It turns about z at the marker's position.
						HingeJoint joint = telo.gameObject.AddComponent<HingeJoint>();
						joint.axis = Vector3.forward;
						joint.anchor = telo.transform.InverseTransformPoint(detektory[i].transform.position);
						joint.connectedBody = null;
						joint.enablePreprocessing = false;

						if (vlastnosti.vars.limit_angle)
						{
							JointLimits limity = joint.limits;
							limity.min = vlastnosti.vars.lower_angle;
							limity.max = vlastnosti.vars.upper_angle;
							joint.limits = limity;
							joint.useLimits = true;
						}

						if (vlastnosti.vars.use_motor)
						{
							JointMotor motor = joint.motor;
							// Torque and speed are scaled up; for example, a torque of 2 with a
							// speed of 5 gives a force of 20000 and a target velocity of 15.
							motor.force = vlastnosti.vars.motor_torque * 10000;
							motor.targetVelocity = vlastnosti.vars.motor_speed * 3;
							motor.freeSpin = false;
							joint.motor = motor;
							joint.useMotor = true;

							if (vlastnosti.vars.timer != 0)
							{
								// The timer component reverses the motor direction every timer
								// seconds.
								telo.gameObject.AddComponent<timer_radial_skript>();
								telo.gameObject.GetComponent<timer_radial_skript>().perioda = vlastnosti.vars.timer;
							}
						}
					}

					if (meno_obj.IndexOf("joint02") > -1)
					{
						// The slider joint goes on the marker itself and connects it to the body.
						ConfigurableJoint hj = detektory[i].gameObject.AddComponent<ConfigurableJoint>();
						hj.axis = new Vector3(0, 0, 1);
						hj.anchor = telo.transform.InverseTransformPoint(detektory[i].transform.position);
						hj.connectedBody = telo.GetComponent<Rigidbody>();
						hj.enablePreprocessing = false;
						// Only the y axis is left free or limited, so the body slides along the
						// marker's local y axis.
						hj.xMotion = ConfigurableJointMotion.Locked;
						if (vlastnosti.vars.limit_range)
						{
							hj.yMotion = ConfigurableJointMotion.Limited;
						}
						else
						{
							hj.yMotion = ConfigurableJointMotion.Free;
						}
						hj.zMotion = ConfigurableJointMotion.Locked;
						hj.angularXMotion = ConfigurableJointMotion.Locked;
						hj.angularYMotion = ConfigurableJointMotion.Locked;
						hj.angularZMotion = ConfigurableJointMotion.Locked;

						if (vlastnosti.vars.limit_range)
						{
							SoftJointLimit limits = hj.linearLimit;
							// The limit is a quarter of the full range; for example, upper 4 and
							// lower -2 give (4 + 2) * 0.25 = 1.5.
							limits.limit = (Mathf.Abs(vlastnosti.vars.upper_range) + Mathf.Abs(vlastnosti.vars.lower_range)) * 0.25f;

							GameObject obr_limit_lower = detektory[i].transform.Find("obr_limit_lower").gameObject;
							GameObject obr_limit_upper = detektory[i].transform.Find("obr_limit_upper").gameObject;
							// At a lossy scale of 1, lower -2 and upper 4 place the two markers at
							// y = -1.6 and y = 3.2.
							obr_limit_lower.transform.localPosition = new Vector3(-0.7f, vlastnosti.vars.lower_range * transform.lossyScale.x * 0.8f, 0);
							obr_limit_upper.transform.localPosition = new Vector3(-0.7f, vlastnosti.vars.upper_range * transform.lossyScale.x * 0.8f, 0);

							// After 0.2 seconds the anchor moves to the midpoint between the
							// markers, 0.8 in the example above, because the linear limit spans
							// equally both ways from the anchor. The delayed callback uses only
							// captured locals, so it still runs after vlastnosti_obj is destroyed.
							LeanTween.delayedCall(0.2f, () =>
							{
								Vector2 stred = (obr_limit_lower.transform.localPosition + obr_limit_upper.transform.localPosition) * 0.5f;
								hj.autoConfigureConnectedAnchor = false;
								hj.anchor = new Vector3(0, stred.y, 0);
								hj.connectedAnchor = Vector3.zero;
								hj.linearLimit = limits;
							});
						}

						if (vlastnosti.vars.use2_motor)
						{
							hj.targetVelocity = new Vector3(0, vlastnosti.vars.motor2_speed, 0);
							hj.targetPosition = new Vector3(0, hj.linearLimit.limit, 0);

							GameObject spojene = hj.connectedBody.gameObject;
							spojene.AddComponent<ConstantForce>();
							// The force points along the marker's rotation minus 90 degrees; for
							// example, a z rotation of 0 pushes along -y.
							float smer_uhol = detektory[i].transform.rotation.eulerAngles.z - 90;
							float velkost = vlastnosti.vars.motor_force * 10;
							// The force scales with mass; for example, motor_force 3 on a body of
							// mass 5 gives 30 * (1 + 0.5) = 45.
							spojene.GetComponent<ConstantForce>().force = velkost * (Quaternion.Euler(0, 0, smer_uhol) * Vector3.right) * (1 + spojene.GetComponent<Rigidbody>().mass / 10);
							spojene.AddComponent<max_linear_velocity>();
							// The body's speed is capped at a fifth of motor2_speed.
							spojene.GetComponent<max_linear_velocity>().max = vlastnosti.vars.motor2_speed * 0.2f;

							if (vlastnosti.vars.timer != 0)
							{
								spojene.AddComponent<timer_linear_skript>();
								spojene.GetComponent<timer_linear_skript>().perioda = vlastnosti.vars.timer;
							}
						}
					}

					// "joint0" matches both joint01 and joint02, but this line runs only when a
					// matching body was found.
					if (meno_obj.IndexOf("joint0") > -1)
					{
						detektory[i].GetComponent<Collider>().enabled = false;
					}
				}

				// A marker whose connected id is 0 is deactivated.
				if (id_tela == 0)
				{
					detektory[i].gameObject.SetActive(false);
				}
			}
		}
	}

	void nastav_groups_pri_vytvoreni_level()
	{
		mys_detektor[] detektory = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < detektory.Length; i++)
		{
			// A group number of 0 means the object belongs to no group.
			int skupina = detektory[i].GetComponent<vlastnosti_obj>().vars.group_number;
			if (skupina != 0)
			{
				group_skript gs = detektory[i].gameObject.AddComponent<group_skript>();
				gs.poradove_cislo = skupina;
				// Each member gets its own group_skript, and its list holds every member of the
				// group, itself included.
				foreach (mys_detektor md in detektory)
				{
					if (skupina == md.GetComponent<vlastnosti_obj>().vars.group_number)
					{
						gs.objekty.Add(md.gameObject);
					}
				}
			}
		}

		group_skript[] skupiny = editacia.GetComponentsInChildren<group_skript>(true);
		if (skupiny.Length == 0) { return; }

		List<int> cisla_skupin = new List<int>();
		foreach (group_skript gs in skupiny)
		{
			if (!cisla_skupin.Contains(gs.poradove_cislo))
			{
				cisla_skupin.Add(gs.poradove_cislo);
				print("pridavam poradove cislo skupiny......................: " + gs.poradove_cislo);
			}
		}

		int pocet_fixo = 0;
		foreach (group_skript gs in skupiny)
		{
			Rigidbody rb1 = gs.GetComponent<Rigidbody>();
			// The loop visits ordered pairs, so each pair of bodies in a group is welded twice.
			// For example, three bodies give 6 FixedJoints.
			for (int k = 0; k < skupiny.Length; k++)
			{
				Rigidbody rb2 = skupiny[k].GetComponent<Rigidbody>();
				// Joint markers and objects without a Rigidbody are left out of the welding.
				if (rb1 != null && rb2 != null && rb2 != rb1
					&& rb2.GetComponent<group_skript>().poradove_cislo == rb1.GetComponent<group_skript>().poradove_cislo
					&& rb2.name.IndexOf("joint0") == -1 && rb1.name.IndexOf("joint0") == -1)
				{
					FixedJoint fj = rb2.gameObject.AddComponent<FixedJoint>();
					fj.connectedBody = rb1;
					pocet_fixo++;
				}
			}
		}
		print("pocet_fixo: " + pocet_fixo);
	}

	void nastav_pozadie(int cislo)
	{
		Transform pozadie = GameObject.Find("Canvas_pozadie").transform;
		pozadie.Find("pozadie01").gameObject.SetActive(false);
		pozadie.Find("pozadie02").gameObject.SetActive(false);
		pozadie.Find("pozadie03").gameObject.SetActive(false);
		// A value other than 1, 2 or 3 leaves all three backgrounds hidden.
		if (cislo == 1) { pozadie.Find("pozadie01").gameObject.SetActive(true); }
		if (cislo == 2) { pozadie.Find("pozadie02").gameObject.SetActive(true); }
		if (cislo == 3) { pozadie.Find("pozadie03").gameObject.SetActive(true); }
	}
}
