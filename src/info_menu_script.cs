using UnityEngine;

public class info_menu_script : MonoBehaviour
{
    private well_done_skript wds;

    // Start is called before the first frame update
    void Start()
    {
        // Requires "hlavicka/Canvas" with a "well_done" child to exist at Start.
        wds = GameObject.Find("hlavicka/Canvas").transform.Find("well_done").GetComponent<well_done_skript>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
        {
            if (Input.GetKey(KeyCode.I) && !wds.info_menu_vybehnute)
            {
                wds.info_menu_prid();
            }
            else if (wds.info_menu_vybehnute)
            {
                wds.info_menu_odid();
            }
        }
    }
}
