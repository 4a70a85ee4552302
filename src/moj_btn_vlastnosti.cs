/*
 * Per-button switches that moj_btn_skript reads to turn its hover and click sounds on or off.
 */
using UnityEngine;

public class moj_btn_vlastnosti : MonoBehaviour
{
    public bool zvuk_over = true;
    public bool zvuk_click = true;
}
