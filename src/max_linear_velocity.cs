using UnityEngine;

/// <summary>
/// Caps speed after each physics step and keeps the direction.
/// </summary>
public class max_linear_velocity : MonoBehaviour {
    public float max;
    private Rigidbody rb;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(rb.velocity.magnitude > max)
        {
            rb.velocity = rb.velocity.normalized * max;
        }
	}
}
