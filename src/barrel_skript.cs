/*
 * Makes a barrel heat up once it tips past 80 degrees or touches an object whose name starts with
 * tlakovka. While heating, it tints red over 2 s and is jolted by alternating torque. Then it
 * explodes by releasing its vybuch01 child and destroying itself.
 */
using UnityEngine;

public class barrel_skript : MonoBehaviour
{
    Rigidbody rb;
    private bool zahrievanie_zapnute = false;
    private float casovacik;
    private float smerko = 1;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Normalizácia uhla do rozsahu od -180 do 180 stupňov
        float uhol = transform.rotation.eulerAngles.z;
        if (uhol > 180)
        {
            uhol -= 360;
        }
        if (uhol < -180)
        {
            uhol += 360;
        }

        if (Mathf.Abs(uhol) > 80 && zahrievanie_zapnute == false)
        {
            zahrievanie_zapnute = true;
            zapni_zahrievanie();
        }

        if (zahrievanie_zapnute)
        {
            casovacik += Time.deltaTime;

            // Every 0.15 s a torque of 20 to 80 is applied about z with its sign flipped each
            // time, so the barrel rocks back and forth.
            if (casovacik > 0.15f)
            {
                casovacik = 0;
                rb.AddTorque(new Vector3(0, 0, _moje.random_range(20, 80) * smerko));
                smerko *= -1;
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.IndexOf("tlakovka") == 0)
        {
            zahrievanie_zapnute = true;
            zapni_zahrievanie();
        }
    }

    void zapni_zahrievanie()
    {
        LeanTween.color(gameObject, new Color32(255, 0, 0, 255), 2);
        LeanTween.delayedCall(2, () => vybuchni());
    }
    void vybuchni()
    {
        // The delayed call can fire after the barrel is destroyed; Unity's == null is then true
        // and the call ends.
        if (this == null || gameObject == null || transform.Find("vybuch01") == null) return;

        GameObject obj = transform.Find("vybuch01").gameObject;
        // The explosion is moved under bordel before Destroy, so it survives the barrel being
        // removed.
        obj.transform.parent = GameObject.Find("bordel").transform;
        obj.SetActive(true);

        Destroy(gameObject);
    }

}
