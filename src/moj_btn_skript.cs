/*
 * Adds hover and click sounds to a UI element through the PlaySound on "Canvas/gramec", and tells
 * the main camera's set_cursor when the pointer enters or leaves. Start finds both components and
 * reads the per-button sound switches from moj_btn_vlastnosti if that component is present.
 * Without it, both sounds stay on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class moj_btn_skript : EventTrigger
{
    PlaySound ps;
    set_cursor sc;

    public override void OnPointerEnter(PointerEventData data)
    {
        if(zvuk_over)
        {
            ps.zahraj_shot("button_over");
        }
        sc.OnMouseEnter();
    }

    public override void OnPointerExit(PointerEventData data)
    {
        sc.OnMouseExit();
    }

    public override void OnPointerClick(PointerEventData data)
    {
        if (zvuk_click)
        {
            ps.zahraj_shot("button_click");
        }
    }
    private bool zvuk_over = true;
    private bool zvuk_click = true;

    // Use this for initialization
    void Start ()
    {
        ps = GameObject.Find("Canvas/gramec").GetComponent<PlaySound>();
        sc = Camera.main.GetComponent<set_cursor>();
        if(GetComponent<moj_btn_vlastnosti>() != null)
        {
            zvuk_over = GetComponent<moj_btn_vlastnosti>().zvuk_over;
            zvuk_click = GetComponent<moj_btn_vlastnosti>().zvuk_click;
        }
    }
}
