/*
 * Drives a HingeJoint's spring target so the joint follows how far a target Transform has turned
 * on one local axis since Start. Start records the target's starting local Euler angles. Every
 * frame, Update takes the current angle minus that baseline and wraps it into -180..180. It then
 * flips the sign if invert is set, clamps it inside the joint limits and writes the spring back.
 * Nothing happens while hj is null.
 */
using UnityEngine;

public class HingeJointTarget : MonoBehaviour
{

    public HingeJoint hj;
    public Transform target;

    [Tooltip("Only use one of these values at a time. Toggle invert if the rotation is backwards.")]
    public bool x;
    [Tooltip("Only use one of these values at a time. Toggle invert if the rotation is backwards.")]
    public bool y;
    [Tooltip("Only use one of these values at a time. Toggle invert if the rotation is backwards.")]
    public bool z;
    [Tooltip("Only use one of these values at a time. Toggle invert if the rotation is backwards.")]
    public bool invert;

    float sx;
    float sy;
    float sz;

    /// <summary>
    /// Margin in degrees kept inside each joint limit by the clamps below.
    /// </summary>
    float rozptyl = 1;

    /// <summary>
    /// Baseline angles: every later target is measured from these, so the joint's zero matches the
    /// target's pose at Start.
    /// </summary>
    void Start()
    {
        sx = target.transform.localEulerAngles.x;
        sy = target.transform.localEulerAngles.y;
        sz = target.transform.localEulerAngles.z;
    }

    void Update()
    {

        if (hj != null)
        {
            if (x)
            {

                // JointSpring is a struct, so the copy is edited and then assigned back to
                // hj.spring; editing the copy alone would leave the joint unchanged.
                JointSpring springcko = hj.spring;
                springcko.targetPosition = target.transform.localEulerAngles.x - sx;

                // localEulerAngles lie in 0..360, so the raw difference spans -360..360; e.g.
                // baseline 350 and current 10 give -340, which the next check turns into 20.
                if (springcko.targetPosition > 180)
                {
                    springcko.targetPosition -= 360;
                }

                if (springcko.targetPosition < -180)
                {
                    springcko.targetPosition += 360;
                }



                if (invert)
                {
                    springcko.targetPosition *= -1;
                }

                // Example: joint limits -90..90 clamp the target to -89..89.
                springcko.targetPosition = Mathf.Clamp(springcko.targetPosition, hj.limits.min + rozptyl, hj.limits.max - rozptyl);
                hj.spring = springcko;



            }
            else if (y)
            {
                JointSpring springcko = hj.spring;
                springcko.targetPosition = target.transform.localEulerAngles.y - sy;

                if (springcko.targetPosition > 180)
                {
                    springcko.targetPosition -= 360;
                }

                if (springcko.targetPosition < -180)
                {
                    springcko.targetPosition += 360;
                }

                if (invert)
                {
                    springcko.targetPosition *= -1;
                }
                springcko.targetPosition = Mathf.Clamp(springcko.targetPosition, hj.limits.min + rozptyl, hj.limits.max - rozptyl);
                hj.spring = springcko;
            }



            // z is tested on its own, outside the x/y else-if chain, so when z and x or y are both
            // set, z's target is written last and is the one that stays.
            if (z)
            {

                JointSpring springcko = hj.spring;
                springcko.targetPosition = target.transform.localEulerAngles.z - sz;


                if (springcko.targetPosition > 180)
                {
                    springcko.targetPosition -= 360;
                }

                if (springcko.targetPosition < -180)
                {
                    springcko.targetPosition += 360;
                }

                if (invert)
                {
                    springcko.targetPosition *= -1;
                }
                springcko.targetPosition = Mathf.Clamp(springcko.targetPosition, hj.limits.min + rozptyl, hj.limits.max - rozptyl);

                hj.spring = springcko;
            }
        }
    }
}
