/*
 * Drives the attached Rigidbody to the right at speed rychlost by overwriting its velocity every
 * physics step.
 */
using UnityEngine;

public class posuvanie_skript : MonoBehaviour {
    public float rychlost;
    private Rigidbody rb;
    
    void Start () {
	rb = GetComponent <Rigidbody>();
    }
	
    private void FixedUpdate()
    {
	rb.velocity = Vector3.right * rychlost;
    }
}
