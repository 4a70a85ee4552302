/*
 * Swaps itself for its "rozbitie" child when it hits a non-trigger collider on layer "poda" whose
 * name lacks "flasa", moving faster than 0.1 and more than a second after it started. A hit from
 * anything whose name contains "neignoruj_minu" does the same at once. Each swap also increments
 * move_controller_script.pocet_rozbiti.
 */
using UnityEngine;

public class kolizia_flasa : MonoBehaviour {
    private float cas;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        cas += Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (!contact.otherCollider.isTrigger)
                if (contact.otherCollider.gameObject.layer == LayerMask.NameToLayer("poda"))
                    if (contact.otherCollider.gameObject.name.IndexOf("flasa") == -1)
                    {
                        if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > 0.1f && cas > 1)
                            rozbitie();
                    }
        }



        if (collision.gameObject.name.IndexOf("neignoruj_minu") != -1)
            rozbitie();
    }

    public void rozbitie()
    {
        // Once the child has been moved out, Find returns null, so further calls in the same frame
        // neither count again nor fail.
        if (transform.Find("rozbitie") == null) return;
        move_controller_script.pocet_rozbiti++;
        GameObject rozb_flas = transform.Find("rozbitie").gameObject;
        rozb_flas.transform.parent = GameObject.Find("bordel").transform;
        rozb_flas.SetActive(true);
        Destroy(gameObject);
    }
}
