/*
 * Swaps this body part's sprite for obr at index _menu.typ minus one, so typ 1 uses obr[0]. It
 * then renumbers the sorting orders of the part's renderers according to the part's name. The
 * torso also calls nastav_typ on its neck child, so the change spreads down the hierarchy. The
 * head shows only the eye child that matches typ.
 */
using UnityEngine;

public class typ_skript : MonoBehaviour {

	public Sprite[] obr;
	int default_sortingorder;
    int pripocet;
	bool typ_nastaveny;

    private void Awake()
    {

		// Every call counts up from this cached value, so running nastav_typ again gives the same
		// orders instead of piling up.
		default_sortingorder =	GetComponent<SpriteRenderer>().sortingOrder;
	}


    public void nastav_typ () {

		GetComponent<SpriteRenderer>().sprite = obr[_menu.typ-1];

		if (name == "torso")
		{
			
			int cislo = 0;
			// Typ 2 gets no offset. The listed types add 450; for example, at default 10 the torso
			// gets 461, and each later matching child counts up from there.
			if (_menu.typ == 1 || _menu.typ == 3 || _menu.typ == 4 || _menu.typ == 5 || _menu.typ == 6) { cislo = 450; }
			
			// GetComponentsInChildren includes the torso itself, so the torso is numbered too.
			Transform[] temp = GetComponentsInChildren<Transform>(true);
			pripocet = 0;
			foreach (Transform t in temp)
			{
				if (t.name.IndexOf("neck") == -1 && t.name.IndexOf("leg") == -1)
				{
					pripocet++;
					t.GetComponent<Renderer>().sortingOrder = default_sortingorder + cislo + pripocet;
				}
				if (t.name == "neck")
				{
					t.GetComponent<typ_skript>().nastav_typ();
				}
			}
			
		}

		if (name == "head")
		{
			int cislo = 0;
			if (_menu.typ == 1 || _menu.typ == 2 || _menu.typ == 5 || _menu.typ == 6) { cislo = 460;}
			
			Transform[] temp = GetComponentsInChildren<Transform>(true);
			pripocet = 0;
			foreach (Transform t in temp)
			{
				if (t.name.IndexOf("neck") == -1 && t.name.IndexOf("leg") == -1 && t.name.IndexOf("oko") == -1  && t.GetComponent<Renderer>()!=null)
				{
					pripocet++;
					t.GetComponent<Renderer>().sortingOrder = default_sortingorder + cislo + pripocet;
				}
			}
			
		}

		if (name.IndexOf("foot") > -1)
		{
			int cislo = 0;
			if (_menu.typ == 2) { cislo = 150; }
			
			Transform[] temp = GetComponentsInChildren<Transform>(true);
			pripocet = 0;
			foreach (Transform t in temp)
			{
				if (t.name.IndexOf("neck") == -1 && t.name.IndexOf("leg") == -1&& t.name.IndexOf("oko") == -1 && t.GetComponent<Renderer>()!=null)
				{
					pripocet++;
					t.GetComponent<Renderer>().sortingOrder = default_sortingorder + cislo + pripocet;
				}
			}
			
		}


		if (name == "head")
		{

			transform.Find("head_oko01").gameObject.SetActive(false);
			transform.Find("head_oko02").gameObject.SetActive(false);
			transform.Find("head_oko03").gameObject.SetActive(false);
			transform.Find("head_oko04").gameObject.SetActive(false);
			transform.Find("head_oko05").gameObject.SetActive(false);
            transform.Find("head_oko06").gameObject.SetActive(false);
            // The eye name is built from typ, so typ 1 to 6 select head_oko01 to head_oko06. The
            // chosen eye is drawn two orders above the head.
            transform.Find("head_oko0" + _menu.typ).gameObject.SetActive(true);
			transform.Find("head_oko0" + _menu.typ).GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 2 ;
		}
		
	}
}
