/*
 * Reverses the HingeJoint motor's target velocity every perioda seconds, so the hinge turns back
 * and forth. A perioda of 0 disables the switching.
 */
using UnityEngine;

public class timer_radial_skript : MonoBehaviour {

    float cas = 0;
    public float perioda = 0;
    HingeJoint hj;

    void Start () {
        hj = GetComponent<HingeJoint>();
    }

    void Update()
    {
        if (perioda == 0) { return; }

        cas += Time.deltaTime;

        if (cas >= perioda)
        {
            cas = 0;
            JointMotor jm = hj.motor;
            jm.targetVelocity *= -1;
            hj.motor = jm;
        }
    }
}
