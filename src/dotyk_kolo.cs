using UnityEngine;

/// <summary>
/// Counts the contacts of a wheel; more than 0 means it is on the ground.
/// </summary>
public class dotyk_kolo : MonoBehaviour
{
    public int pocet_dotykov;

    void OnCollisionEnter(Collision collision)
    {
        pocet_dotykov++;
    }

    void OnCollisionExit(Collision collision)
    {
        odober_dotyk();
    }

    // A trigger touching the wheel (a one-way platform letting it through) counts as ground too.
    void OnTriggerEnter(Collider other)
    {
        pocet_dotykov++;
    }

    void OnTriggerExit(Collider other)
    {
        odober_dotyk();
    }

    /// <summary>
    /// The count never goes below 0, in case an exit comes without its enter.
    /// </summary>
    void odober_dotyk()
    {
        if (pocet_dotykov > 0)
        {
            pocet_dotykov--;
        }
    }
}
