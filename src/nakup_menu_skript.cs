/*
 * Chooses an offer string from the active scene and menu state, fills the panel's two texts to
 * match, and tweens the panel to x 0; hiding resets the string and tweens the panel to x 2500. The
 * panel, the texts and the string are static so the static success handler can reuse them, which
 * needs Start to have run first. The OK button closes the panel when the string is close and
 * otherwise calls the purchaser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class nakup_menu_skript : MonoBehaviour {

	public static string nakupna_akcia = "ziadna_akcia";
	public static RectTransform nakup_menu;
	GameObject hero_btn;
	_game game;
	[HideInInspector]
	public static TextMeshProUGUI textik1;
	[HideInInspector]
	public static TextMeshProUGUI textik2;
		

	void Start ()
	{
		game = Camera.main.GetComponent<_game>();
		nakup_menu = GameObject.Find("Canvas_nakup/nakup_menu").GetComponent<RectTransform>();
		textik1 = nakup_menu.Find("textik1").GetComponent<TextMeshProUGUI>();
		textik2 = nakup_menu.Find("ok_btn/textik2").GetComponent<TextMeshProUGUI>();
	}

	public void nakup_menu_prid()
	{
		nastav_akciu();
		nastav_texty();
		LeanTween.moveX(nakup_menu, 0, 0.1f);
	}

	public void nakup_menu_odid()
	{
		nakupna_akcia = "ziadna_akcia";
		LeanTween.moveX(nakup_menu, 2500, 0.1f);
	}

	public void ok_btn_click()
	{
		if(nakupna_akcia == "close")
		{
			nakup_menu_odid();
			return;
		}
		Purchaser.BuyNonConsumable();
	}

	void nastav_akciu()
	{
		if(SceneManager.GetActiveScene().name == "_menu")
		{
			if(_menu.levelky_ukazane)
			{
				nakupna_akcia = "no_ads";
			}
			else
			{
				// Only typ 2 to 6 map to an offer, so typ 4 gives hero04; any other value leaves
				// the string as it was.
				if(_menu.typ == 2) {nakupna_akcia = "hero02";}
				if(_menu.typ == 3) {nakupna_akcia = "hero03";}
				if(_menu.typ == 4) {nakupna_akcia = "hero04";}
				if(_menu.typ == 5) {nakupna_akcia = "hero05";}
				if(_menu.typ == 6) {nakupna_akcia = "hero06";}
			}
		}

		// This check runs after the menu branch, so any scene whose name contains lev overrides it
		// with no_ads.
		if(SceneManager.GetActiveScene().name.IndexOf("lev") > -1)
		{
			nakupna_akcia = "no_ads";
		}
	}

	void nastav_texty()
	{
		if(nakupna_akcia == "no_ads")
		{
			textik1.text = "NO ADS\n\nremove all ads from\nthe game";
			textik2.text = "OK!\n<size=60%>$0.99";
		}

		// This is a prefix test, so hero02 to hero06 all match; an unmatched string leaves both
		// texts unchanged.
		if(nakupna_akcia.IndexOf("hero") == 0)
		{
			textik1.text = "\nDo you want to \nbuy this\ncharacter?";
			textik2.text = "OK!\n<size=60%>$0.99";
		}
	}

	public static void ukaz_uspesny_nakup()
	{
		// Both branches switch the OK button to close mode and slide the panel in; only the first
		// plays a sound.
		if(Purchaser.cas_hry > 15)
		{
			textik1.text = "\nItem successfully\npurchased!";
			GameObject.Find("Canvas/gramec").GetComponent<PlaySound>().zahraj_shot("positivewin");
			textik2.text = "<size=60%>CLOSE";
			nakupna_akcia = "close";
			LeanTween.moveX(nakup_menu, 0, 0.1f);
		}
		else
		{
			textik1.text = "<size=80%>\nPurchases successfully\nrestored!";
			textik2.text = "<size=60%>CLOSE";
			nakupna_akcia = "close";
			LeanTween.moveX(nakup_menu, 0, 0.1f);
		}
	}

}
