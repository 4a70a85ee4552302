/*
 * Shows a downloaded promo icon and activates one of its sub-icons, picked at random by weight,
 * whose store page opens on click. It runs only when the saved "levelka" is missing or at least
 * min_levelka_na_zobrazenie_ikony. The static go and ikona_nacitana keep the loaded prefab, so
 * later instances skip the download. zobraz_ikonu instantiates the prefab, then nastav_ikony
 * parses its children and picks one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ikona_skript : MonoBehaviour
{


    [Serializable]
    public class MyNewType
    {
        public GameObject gobj;
        public string urlko;

        /// <summary>
        /// min and max are filled in at runtime from the running weight total, so they are hidden
        /// from the Inspector.
        /// </summary>
        [HideInInspector]
        public int min;
        [HideInInspector]
        public int max;
        public int sila_vyskytu = 10;

    }


    public static GameObject go;
    public static bool ikona_nacitana = false;

    private int sila_spolu;
    private string akt_url;

    public int min_levelka_na_zobrazenie_ikony = 2;

    [HideInInspector]
    public List<MyNewType> podikony = new List<MyNewType>();


    void Start()
    {
        if ((PlayerPrefs.HasKey("levelka") && min_levelka_na_zobrazenie_ikony <= PlayerPrefs.GetInt("levelka")) || !PlayerPrefs.HasKey("levelka"))
        {
            if (!ikona_nacitana)
            {
                string url = "https://aldelio.example/assets/ikona_aldelio";
                WWW www = new WWW(url);

                StartCoroutine(WaitForReq(www));
            }
            else
            {
                zobraz_ikonu();
            }
        }

        GetComponent<Image>().enabled = false;
    }

    IEnumerator WaitForReq(WWW www)
    {
        yield return www;
        AssetBundle bundle = www.assetBundle;

        if (www.error == null)
        {
            ikona_nacitana = true;
            Debug.Log("ikona uspesne nacitana zo servera");

            go = (GameObject)bundle.LoadAsset("ikona");
            zobraz_ikonu();
        }

        else
            Debug.Log(www.error);

    }

    private void zobraz_ikonu()
    {
        if (go == null)
        {
            return;
        }
        print("zobraz_ikonu()");

        GameObject nacitana_ikona = Instantiate(go, transform);
        nacitana_ikona.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        nacitana_ikona.GetComponent<RectTransform>().localScale = Vector3.one;
        nacitana_ikona.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
        nacitana_ikona.name = "ikona_nacitana";

        nastav_ikony();
    }

    private void nastav_ikony()
    {
        int index = 0;
        foreach (Transform tr in transform.Find("ikona_nacitana"))
        {

            // A weighted child is named as a package id, "<", the weight and one closing
            // character; e.g. "abc<15>" gives id "abc" and weight "15" (start 4, length 7 - 3 - 2
            // = 2). Int32.Parse throws if the weight is not a number.
            if (tr.gameObject.name.IndexOf("<") > -1)
            {
                podikony.Add(new MyNewType());
                podikony[index].gobj = tr.gameObject;
                podikony[index].urlko = "market://details?id=" + tr.gameObject.name.Substring(0, tr.gameObject.name.IndexOf("<"));
                string sila = tr.gameObject.name.Substring(tr.gameObject.name.IndexOf("<") + 1, tr.gameObject.name.Length - tr.gameObject.name.IndexOf("<") - 2);
                podikony[index].sila_vyskytu = Int32.Parse(sila);
                // Each child gets the inclusive range following the previous ones: weights 10 and
                // 30 give 1..10 and 11..40, with sila_spolu ending at 40.
                podikony[index].min = sila_spolu + 1;
                sila_spolu += podikony[index].sila_vyskytu;
                podikony[index].max = sila_spolu;
                index++;

            }
            else
                if (tr.gameObject.name.IndexOf("more_games") == -1)
                tr.gameObject.SetActive(false);

        }

        // With no weighted children sila_spolu is 0, Random.Range(1, 1) returns 1, no range holds
        // it and nothing is shown.
        int akt_rand = random_range(1, sila_spolu);

        //skryje vsetky sub-ikony, aby sa nani nikdy nepreslo codealphou
        foreach (MyNewType myObject in podikony)
        {
            myObject.gobj.SetActive(false);
        }

        //najde tu svoju
        for (int i = 0; i < podikony.Count; i++)
        {
            MyNewType myObject = podikony[i];
            if (akt_rand >= myObject.min && akt_rand <= myObject.max)
            {
                // If the picked entry's URL contains this app's name from nazov_appky, the next
                // entry is shown instead, wrapping to the first after the last.
                if (myObject.urlko.IndexOf(nazov_appky()) == -1)
                {
                    myObject.gobj.SetActive(true);
                    akt_url = myObject.urlko;
                }
                else
                {
                    if (i < podikony.Count - 1)
                    {
                        myObject = podikony[i + 1];
                        myObject.gobj.SetActive(true);
                        akt_url = myObject.urlko;
                    }
                    else
                    {
                        myObject = podikony[0];
                        myObject.gobj.SetActive(true);
                        akt_url = myObject.urlko;
                    }
                }




            }
        }

        transform.Find("ikona_nacitana").GetComponent<Image>().enabled = false; //vypne obrazok v ikone, kvoli debuggingu v editore (kazda ikona mala vlastne obrazko)
    }

    public void ikona_click()
    {
        print("otvaram url: " + akt_url);
        Application.OpenURL(akt_url);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so one is added to make do_vratane
    /// reachable.
    /// </summary>
    public int random_range(int od_vratane, int do_vratane)
    {
        int vys = UnityEngine.Random.Range(od_vratane, do_vratane + 1);
        vys = Mathf.FloorToInt(vys);
        return vys;
    }

    /// <summary>
    /// Lower-cases the product name and removes spaces, e.g. "Short Life" becomes "shortlife" and
    /// is then mapped to "short_life", for matching inside store URLs.
    /// </summary>
    public string nazov_appky()
    {
        string slovko = UnityEngine.Application.productName.ToLower();
        slovko = slovko.Replace(" ", string.Empty);
        if (slovko == "shortlife")
            slovko = "short_life";

        _moje.log("nazov: " + slovko);

        return slovko;
    }


}
