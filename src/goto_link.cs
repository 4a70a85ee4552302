/*
 * On pointer press, logs link and passes it to openWindow, a function linked into the player
 * itself through "__Internal", as used for WebGL JavaScript plugins.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.InteropServices;

public class goto_link : MonoBehaviour, IPointerDownHandler
{

    [DllImport("__Internal")]
    private static extern void openWindow(string url);


    public string link = "http://aldelioi.example";


    public void OnPointerDown(PointerEventData eventData)
    {
        OpenLinkJSPlugin(link);
    }

    public void OpenLinkJSPlugin(string urlcko)
    {
        print("goto_link:   " + urlcko);
        openWindow(urlcko);
    }
}
