/*
 * Shows both child buttons together when site_lock_skript.hra_ukradnuta is 1 and hides both when
 * it is 0; they start hidden and stay so while the value is -1.
 */
using UnityEngine;

public class nastav_logo2 : MonoBehaviour
{
    GameObject google01_btn;
    GameObject steam01_btn;
    int hra_ukradnuta_zaloha = -1;
    // Start is called before the first frame update
    void Start()
    {
        google01_btn = transform.Find("google01_btn").gameObject;
        google01_btn.SetActive(false);
        steam01_btn = transform.Find("steam01_btn").gameObject;
        steam01_btn.SetActive(false);
        // Applies the current value once, 0.4 s after Start, in addition to the change check in
        // Update; while the value is still -1 this call changes nothing.
        LeanTween.delayedCall(.4f, () => {
            nastav_logo_podla_ukradnutia();
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (site_lock_skript.hra_ukradnuta == -1)
        {
            return;
        }
        if (site_lock_skript.hra_ukradnuta != hra_ukradnuta_zaloha)
        {
            nastav_logo_podla_ukradnutia();
        }
        hra_ukradnuta_zaloha = site_lock_skript.hra_ukradnuta;
    }

    void nastav_logo_podla_ukradnutia()
    {
        if (site_lock_skript.hra_ukradnuta == 1)
        {
            google01_btn.SetActive(true);
            steam01_btn.SetActive(true);
        }
        if (site_lock_skript.hra_ukradnuta == 0)
        {
            google01_btn.SetActive(false);
            steam01_btn.SetActive(false);
        }
    }
}
