/*
 * Chooses the background at start. When _menu.hrana_levelka is 0, the scene is left as it is.
 * Otherwise all three backgrounds are hidden, then pozadie02 is shown if whole_stage_level is 0
 * and pozadie01 if not. pozadie03 stays hidden in that path.
 */
using UnityEngine;
 
public class pozadie_skript : MonoBehaviour {
    void Start()
    {
        if (_menu.hrana_levelka == 0)
        {
            return;
        }
        transform.Find("pozadie01").gameObject.SetActive(false);
        transform.Find("pozadie02").gameObject.SetActive(false);
        transform.Find("pozadie03").gameObject.SetActive(false);

        if (_menu.whole_stage_level == 0)
        {
            transform.Find("pozadie02").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("pozadie01").gameObject.SetActive(true);
        }
    }
}
