/*
 * Moves a ConfigurableJoint target between two heights. After an optional start delay, phases 1
 * and 2 alternate, each waiting its own time, setting the y target and switching to the other.
 */
using UnityEngine;

public class piest_skript : MonoBehaviour {
	public float cas_start;
	public float cas_akcia1=1;
	public float cas_akcia2=2;
	public float poloha1=5;
	public float poloha2=-5;
	private float casovac;
	private int faza;
	private int faza_zaloha;
	public bool opacna_faza_na_zaciatku;
	private ConfigurableJoint joint;
	private bool prvy_pohyb_vykonany;
	public bool po_novom=true;
	void Start () {
		joint=GetComponent<ConfigurableJoint>();
		// With po_novom and no start delay, the timer begins at cas_akcia1, so the first move to
		// poloha1 happens on the first frame.
		if (po_novom) {
			casovac = cas_akcia1;
		}
		if (cas_start == 0) {
			faza = 1;
		}
	}

	// Update is called once per frame
	void Update () {
		faza_zaloha = faza;
		casovac += Time.deltaTime;
		if (casovac >= cas_start && faza == 0)
		{
			faza = 1;
			if (opacna_faza_na_zaciatku) { faza = 2;}
			casovac = 0;
		}

		if (faza == 1)
		{
			if (casovac >= cas_akcia1)
			{	
				prvy_pohyb_vykonany = true;
				joint.targetPosition = new Vector3 (0, poloha1, 0);
				joint.connectedBody = null; 
				faza = 2;
				casovac = 0;
			}
		}
		if (faza==2)
		{
			if (casovac >= cas_akcia2)
			{
				joint.targetPosition = new Vector3 (0, poloha2, 0);
				joint.connectedBody = null; 
				faza = 1;
				casovac = 0;
			}
		
		}	
	}
}
