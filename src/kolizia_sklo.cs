/*
 * Swaps itself for its "rozbitie" child, moved under "bordel" and shown, when it touches a
 * non-trigger collider with a non-kinematic Rigidbody, unless that collider's name contains
 * "nedotyk_mina" or starts with "star". Any hit from an object whose name contains
 * "neignoruj_minu" does the same.
 */
using UnityEngine;

public class kolizia_sklo : MonoBehaviour
{

    void Start()
    {
    }


    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (!contact.otherCollider.isTrigger)
                if (contact.otherCollider.GetComponent<Rigidbody>() != null && !contact.otherCollider.GetComponent<Rigidbody>().isKinematic)
                    if (contact.otherCollider.name.IndexOf("nedotyk_mina") == -1 && contact.otherCollider.name.IndexOf("star") != 0)
                        rozbitie();
        }


        if (collision.gameObject.name.IndexOf("neignoruj_minu") != -1)
            rozbitie();
    }

    public void rozbitie()
    {
        // After the child is moved out, Find returns null, so later contacts in the same callback
        // do nothing.
        if (transform.Find("rozbitie") == null) return;
        GameObject rozb_flas = transform.Find("rozbitie").gameObject;
        rozb_flas.transform.parent = GameObject.Find("bordel").transform;
        rozb_flas.SetActive(true);
        Destroy(gameObject);
    }
}
