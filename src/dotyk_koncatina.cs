using UnityEngine;

/// <summary>
/// Counts the contacts of a limb with moving bodies and remembers the body touching it.
/// </summary>
public class dotyk_koncatina : MonoBehaviour
{
    /// <summary>
    /// Bodies other than the hero's own parts touching this limb now.
    /// </summary>
    public int pocet_dotykov_pohyb;
    /// <summary>
    /// The last of them to touch it; null when none does.
    /// </summary>
    public Rigidbody rb_pohyb;

    void OnCollisionEnter(Collision collision)
    {
        if (cudzie_telo(collision))
        {
            pocet_dotykov_pohyb++;
            rb_pohyb = collision.rigidbody;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (cudzie_telo(collision) && pocet_dotykov_pohyb > 0)
        {
            pocet_dotykov_pohyb--;
            if (pocet_dotykov_pohyb == 0)
            {
                rb_pohyb = null;
            }
        }
    }

    /// <summary>
    /// A body with a Rigidbody that is not a part of the hero (his limbs, torn off or not, and
    /// ragdoll_panko).
    /// </summary>
    static bool cudzie_telo(Collision collision)
    {
        Rigidbody r = collision.rigidbody;
        return r != null && r.GetComponent<dotyk_koncatina>() == null && r.GetComponent<move_controller_script>() == null;
    }
}
