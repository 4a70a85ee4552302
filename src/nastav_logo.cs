/*
 * Shows one of two child buttons according to the static site_lock_skript.hra_ukradnuta: 1 shows
 * the second button and 0 shows the first. Both start hidden and stay that way while the value is
 * -1.
 */
using UnityEngine;

public class nastav_logo : MonoBehaviour
{
    GameObject miniclip01_btn;
    GameObject gametornado01_btn;
    /// <summary>
    /// Last value seen; starting at -1 means the first value other than -1 is applied, and values
    /// other than 0 and 1 leave the buttons as they are.
    /// </summary>
    int hra_ukradnuta_zaloha = -1;
    // Start is called before the first frame update
    void Start()
    {
        miniclip01_btn = transform.Find("miniclip01_btn").gameObject;
        gametornado01_btn = transform.Find("gametornado01_btn").gameObject;
        miniclip01_btn.SetActive(false);
        gametornado01_btn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (site_lock_skript.hra_ukradnuta == -1)
        {
            return;
        }
        // The buttons are set only when the value differs from the previous frame's, not every
        // frame.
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
            miniclip01_btn.SetActive(false);
            gametornado01_btn.SetActive(true);
        }
        if (site_lock_skript.hra_ukradnuta == 0)
        {
            miniclip01_btn.SetActive(true);
            gametornado01_btn.SetActive(false);
        }
    }
}
