/*
 * Flips the sign of this object's ConstantForce every perioda seconds of frame time. A perioda of
 * 0 leaves the force unchanged.
 */
using UnityEngine;

public class timer_linear_skript : MonoBehaviour {

    float cas = 0;
    public float perioda = 0;

    void Start () {

    }

    void Update()
    {
        if (perioda == 0) { return; }

        cas += Time.deltaTime;

        if (cas >= perioda)
        {
            cas = 0;
            GetComponent<ConstantForce>().force *= -1;
        }
    }
}
