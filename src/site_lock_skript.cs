/*
 * Checks whether the page hosting a WebGL build matches an allowed domain, and stores the result
 * in the static hra_ukradnuta. Awake clears the first flag when Application.absoluteURL contains
 * an allowed entry, is a file: URL or is empty. After 0.2 seconds, CheckWithJavaScript reads the
 * URL through get_url and clears the second flag only if the first was cleared and that URL also
 * matches or is empty. Both URLs and the outcome are written to a text in the cheat menu.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class site_lock_skript : MonoBehaviour
{
    /// <summary>
    /// Resolved from a JavaScript library linked into the WebGL build.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string get_url();
    public string[] domainMustContain;
    string skutocna_url;
    TMPro.TextMeshProUGUI url_text;
    public bool simulovanie_ukradnutia_v_editore;

   
    /// <summary>
    /// Both flags start blocked, and each is cleared by one check. Either flag left true marks the
    /// game as hosted elsewhere.
    /// </summary>
    bool zablokovanie1=true;
    bool zablokovanie2=true;

    // Use this for initialization
    void Awake ()
    {

        transform.Find("site_lock").gameObject.SetActive(false);
        skutocna_url = Application.absoluteURL;

        foreach (string stranka in domainMustContain)
        {

            // Any matching entry clears the flag. With an empty domainMustContain the loop never
            // runs, so the flag stays set even for file: or empty URLs.
            if (skutocna_url.IndexOf(stranka) > -1 || skutocna_url.IndexOf("file:") > -1 || skutocna_url == string.Empty)
            {
                zablokovanie1 = false;
            }
        }

        LeanTween.delayedCall(0.2f, () =>
        {
            CheckWithJavaScript();
        });

    
    }


    /// <summary>
    /// Shows the site_lock child with the current URL and freezes the game by setting
    /// Time.timeScale to 0.
    /// </summary>
    private void ukaz_site_lock()
    {
        GameObject site_lock = transform.Find("site_lock").gameObject;
        site_lock.SetActive(true);
        url_text = site_lock.transform.Find("url_text").GetComponent<TMPro.TextMeshProUGUI>();
        print("url: "+skutocna_url);
        url_text.text = "url: "+skutocna_url;
        
        Time.timeScale = 0;
    }


    /// <summary>
    /// Stays -1 until the delayed check runs, then becomes 1 when blocked and 0 when allowed.
    /// </summary>
    public static  int hra_ukradnuta=-1;


    private void CheckWithJavaScript()
    {
        string iframe_url = string.Empty;
        UnityEngine.UI.Text text = GameObject.Find("Canvas/cheat_menu/url_txt").GetComponent<UnityEngine.UI.Text>();

        text.text = string.Empty;
        text.text += "Application.absoluteURL: " + Application.absoluteURL + "\n";
        iframe_url = get_url();
        

        if (!zablokovanie1)
        {
            foreach (string stranka in domainMustContain)
            {
                // An empty reply from get_url counts as a match.
                if (iframe_url.IndexOf(stranka) > -1 || iframe_url==string.Empty  )
                {
                    zablokovanie2 = false;
                }
            }
        }

            
            
        text.text += "iframe_url: " + iframe_url + "\n";

        if (zablokovanie1 || zablokovanie2)
        {
            hra_ukradnuta = 1;
        }
        else
        {
            hra_ukradnuta = 0;
        }

        text.text += "hra_ukradnuta: " + hra_ukradnuta + "\n";
        print("hra_ukadnuta (site_lock_skript) :" + hra_ukradnuta + "     time: " + Time.time);
        text.text += "cesta: " + (Application.persistentDataPath + "/levelky");

    }



}
