/*
 * Each physics step overrides the rigidbody's velocity on the axes where rychlost is non-zero.
 */
using UnityEngine;

public class nastav_rychlost : MonoBehaviour
{

    Rigidbody rb;
    public Vector2 rychlost = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        rb= GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Zero means leave the axis alone, so no axis can be forced to zero; assigning a Vector2
        // also zeroes z, e.g. rychlost (3, 0) with velocity (1, -2, 4) gives (3, -2, 0).
        if (rychlost.x != 0)
        {
            rb.velocity = new Vector2(rychlost.x, rb.velocity.y);
        }
        if (rychlost.y != 0)
        {
            rb.velocity = new Vector2(rb.velocity.x, rychlost.y);
        }
    }
}
