/*
 * Swaps itself for its "vybuch01" child, moved under "bordel" and shown, when it touches a
 * non-trigger collider with a non-kinematic Rigidbody, unless that collider's name contains
 * "nedotyk_mina" or starts with "star". Any hit from an object whose name contains
 * "neignoruj_minu" does the same.
 */
using UnityEngine;

public class kolizia_mina : MonoBehaviour
{

    void Start()
    {

    }


    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (!contact.otherCollider.isTrigger)
                if (contact.otherCollider.GetComponent<Rigidbody>() != null && !contact.otherCollider.GetComponent<Rigidbody>().isKinematic)
                    if (contact.otherCollider.name.IndexOf("nedotyk_mina") == -1 && contact.otherCollider.name.IndexOf("star") != 0)
                        mina_vybuch();
        }

        if (collision.gameObject.name.IndexOf("neignoruj_minu") != -1)
            mina_vybuch();
    }

    public void mina_vybuch()
    {
        if (transform.Find("vybuch01") == null) return;
        GameObject vyb_anim = transform.Find("vybuch01").gameObject;
        vyb_anim.transform.parent = GameObject.Find("bordel").transform;
        vyb_anim.SetActive(true);
        Destroy(gameObject);
    }
}
