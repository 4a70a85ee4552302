using UnityEngine;

/// <summary>
/// Tells whether the torso is being crushed.
/// </summary>
public class dotyk_drtenie : MonoBehaviour
{
    /// <summary>
    /// The torso has been pressed by an active crusher (drtic_skript) for at least its
    /// min_cas_drtenia while moving slower than its max_rychlost_drtenia.
    /// </summary>
    public bool je_drteny;

    private drtic_skript drtic;
    private Rigidbody rb;
    private float cas_drtenia;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // A torso still able to move away, or a crusher stopped by its stopper, is not crushing.
        if (drtic == null || !drtic.aktivny || rb.velocity.magnitude > drtic.max_rychlost_drtenia)
        {
            cas_drtenia = 0;
            je_drteny = false;
            return;
        }
        cas_drtenia += Time.deltaTime;
        je_drteny = cas_drtenia >= drtic.min_cas_drtenia;
    }

    void OnCollisionEnter(Collision collision)
    {
        drtic_skript d = collision.collider.GetComponentInParent<drtic_skript>();
        if (d != null)
        {
            drtic = d;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (drtic != null && collision.collider.GetComponentInParent<drtic_skript>() == drtic)
        {
            drtic = null;
        }
    }
}
