/*
 * Fires a clone of the hidden "sip01" child whenever a collider tagged "koncatina" enters the
 * trigger while ready is set and more than pauza seconds have passed. Each shot clears ready and
 * the timer, plays the Animation and uses up one of pocet_vystrelov. At zero shots, "sip_anim" is
 * hidden.
 */
using UnityEngine;

public class flusatko_skript : MonoBehaviour
{
    public static int pocet_sipov = 0;
    public float pauza;
    private float cas;
    private bool ready;
    public int pocet_vystrelov = 9999;

    void Awake()
    {
        transform.Find("sip01").gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        pocet_sipov = 0;
    }

    // Update is called once per frame
    void Update()
    {

        cas += Time.deltaTime;
    }


    private void set_ready_true()
    {
        ready = true;
    }

    private void set_ready_false()
    {
        ready = false;
    }

    private void OnTriggerEnter(Collider other)
    {

        if (ready && cas > pauza && other.tag == "koncatina")
        {
            vystrel_sip();
        }
    }


    private void vystrel_sip()
    {
        if (pocet_vystrelov > 0)
        {
            pocet_vystrelov--;

            cas = 0;
            ready = false;
            GetComponent<Animation>().Play();



            GameObject sip_priprava = transform.Find("sip01").gameObject;
            // Passing true for worldPositionStays keeps the clone at the template's world pose
            // while parenting it under "bordel".
            GameObject sip = Instantiate(sip_priprava, GameObject.Find("bordel").transform, true);
            sip.SetActive(true);
        }

        if (pocet_vystrelov == 0)
        {
            transform.Find("sip_anim").gameObject.SetActive(false);
        }


    }


}
