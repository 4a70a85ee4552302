/*
 * Fades out a hint's child arrow, image and text once "ragdoll_panko" comes within min_vzd, or at
 * once when _menu.whole_stage_level is non-zero. zmiznutie_zacalo makes the fade start only once.
 */
using TMPro;
using UnityEngine;

public class helper_skript : MonoBehaviour
{
    private Transform panko;

    public bool iba_x;
    public float min_vzd = 10;
    private float cas_miznutia = 1.5f;
    private bool zmiznutie_zacalo;

    void Start()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        panko = GameObject.Find("ragdoll_panko").transform;
    }

    void Update()
    {

        if (!zmiznutie_zacalo && _menu.whole_stage_level != 0)
        {
            cas_miznutia = 0;
            zmizni();
        }

        if (!zmiznutie_zacalo)
        {
            // && binds tighter than ||, so with iba_x false the 2D distance (z ignored) is used,
            // and with iba_x true only the x gap is used.
            if (!iba_x && Vector2.Distance(panko.position, transform.position) < min_vzd ||
                iba_x && Mathf.Abs(panko.position.x - transform.position.x) < min_vzd)
            {
                zmizni();
            }
        }
    }


    private void zmizni()
    {
        zmiznutie_zacalo = true;

        //zuzenie pre switch
        if (transform.Find("sipka01/sipka01_anim") != null)
        {
            GameObject sipka = transform.Find("sipka01/sipka01_anim").gameObject;
            LeanTween.alpha(sipka, 0f, cas_miznutia);
        }

        if (transform.Find("obr") != null)
        {
            GameObject obr = transform.Find("obr").gameObject;
            LeanTween.alpha(obr, 0f, cas_miznutia);
        }

        if (transform.Find("text") != null)
        {
            TextMeshPro tmp = transform.Find("text").GetComponent<TextMeshPro>();

            // The TextMeshPro colour is faded by tweening a byte alpha from 255 to 0 while keeping
            // the face colour's RGB.
            LeanTween.value(gameObject, 255f, 0f, cas_miznutia).setOnUpdate(
                 (float val) =>
                 {
                     tmp.color = new Color32(tmp.faceColor.r, tmp.faceColor.g, tmp.faceColor.b, (byte)val);
                 });


        }


    }
}
