/*
 * Saves the objects placed under the "editacia" transform to JSON files in a "levelky" folder
 * under the persistent data path, and rebuilds them from those files. On save, each
 * vlastnosti_obj's transform goes into its vars, the array is pretty-printed by JsonHelper, fields
 * that do not apply to each object type are stripped line by line, and a "//" header with rating,
 * played and author is put in front. On load, the header lines are removed into the shared rating,
 * played and author fields, the rest is parsed, copies of "<name>_menu" templates are created, and
 * ids, joint bodies and groups are restored in that order. The file "last_stand_here" is an
 * autosave slot: it is written before the test scene starts and read back in Start. Start also
 * begins loading "_scene_medzi" in the background, and spusti_nacitanu_scenu lets that scene
 * activate once the screen cover is opaque.
 */
using Assets.Skripty;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class save_load : MonoBehaviour {

	private bool ukladanie_suboru_na_server;
	private RectTransform zakrytie;
	/// <summary>
	/// rating, played and author are shared: the header readers fill them, and
	/// pridaj_vseobecne_do_jsonko and the list builders read them straight after.
	/// </summary>
	private float rating;
	private int played;
    private string author = "player";

    private RectTransform save_menu;
    private RectTransform save_poz;
    private RectTransform load_menu;
    private RectTransform load_poz;
    private RectTransform info_load;
    private RectTransform background_menu;

    private Transform editacia;
    private Transform ikony;
    private InputField level_name_inputfield;
    private InputField description_inputfield;

    private string level_name;
    private string description;
    private int background = 1;

    private GameObject riadok;
    private GameObject riadok_save;

    /// <summary>
    /// Folder for all level files; Start sets it, and every path here is built as cesta + "/" +
    /// name + ".json".
    /// </summary>
    private string cesta = string.Empty;
    /// <summary>
    /// Name of the selected list row, without ".json"; an empty string means no row is selected.
    /// </summary>
    private string vyznaceny_subor = string.Empty;
    private Transform obdlznik2;
    private Vector3 camera_position_original;
    private float camera_size_original;
    private GameObject otazka_new_level;
    private GameObject load_btn;
    private GameObject delete_btn;
    private GameObject save_btn;
    private GameObject delete2_btn;
    private drag_camera_skript drag_camera_skript;
    private GameObject properties01;
    private bool load_menu_ukazane;
    private bool save_menu_ukazane;
    private Vector2 original_poloha_hero;
    /// <summary>
    /// Scene load started by AsynchronousLoad; spusti_nacitanu_scenu sets it to activate.
    /// </summary>
    private AsyncOperation ao;

    /// <summary>
    /// Holds the vars of the most recent save, one entry per object in the same order as the
    /// editacia children.
    /// </summary>
    public static vars[] vars;

    /// <summary>
    /// JSON text being built by save_lists, then stripped and given its header before it is
    /// written.
    /// </summary>
    string jsonko; // aj ako VarsList
    private string nacitany_json;
    private string filename;
    private vars[] vars_nacitane;
    /// <summary>
    /// Row most recently cloned by a list builder.
    /// </summary>
    private GameObject copy;




    void Start() {


		// That scene has none of the editor objects looked up below, so every field stays unset
		// there.
		if (SceneManager.GetActiveScene().name == "scene_created")
			return;

		properties01 = GameObject.Find("properties01");

		save_menu = GameObject.Find("save_menu").GetComponent<RectTransform>();
		save_poz = GameObject.Find("save_menu/save_pozadie").GetComponent<RectTransform>();
		
	
		
		load_menu = GameObject.Find("load_menu").GetComponent<RectTransform>();
		load_poz = GameObject.Find("load_menu/load_pozadie").GetComponent<RectTransform>();
		background_menu = GameObject.Find("background_menu").GetComponent<RectTransform>();
        info_load = GameObject.Find("info_load").GetComponent<RectTransform>();
		editacia = GameObject.Find("editacia").transform;
        ikony = GameObject.Find("ikony").transform;

		level_name_inputfield = save_menu.transform.Find("level_name_inputfield").GetComponent<InputField>();
		description_inputfield = save_menu.transform.Find("description_inputfield").GetComponent<InputField>();
		riadok = GameObject.Find("load_menu/scrollrect/grid/riadok");
        riadok_save = GameObject.Find("save_menu/scrollrect/grid/riadok");
        obdlznik2 = GameObject.Find("obdlznik2").transform;


		// These are restored by new_level when the editor is reset.
		camera_position_original = Camera.main.transform.position;
		camera_size_original = Camera.main.orthographicSize;

        otazka_new_level = GameObject.Find("new_btn").transform.Find("otazka_new_level").gameObject;
		otazka_new_level.SetActive(false);

        load_btn = load_menu.transform.Find("load_btn").gameObject;
        delete_btn = load_menu.transform.Find("delete_btn").gameObject;
        // Load and delete start dimmed at alpha 0.1; vyznac_riadok raises them to 1 when a row is
        // picked.
        LeanTween.alpha(load_btn.GetComponent<RectTransform>(), 0.1f, 0.1f);
        LeanTween.alpha(delete_btn.GetComponent<RectTransform>(), 0.1f, 0.1f);

        save_btn = save_menu.transform.Find("save_level").gameObject;
		delete2_btn = save_menu.transform.Find("delete_btn").gameObject;

		drag_camera_skript = Camera.main.GetComponent<drag_camera_skript>();

		//zakrytie
		zakrytie = GameObject.Find("Canvas_zakrytie").transform.Find("zakrytie").GetComponent<RectTransform>();
		// The cover starts fully opaque, fades out over 2 s after a 0.2 s delay, and is then
		// hidden while the next scene starts loading in the background.
		zakrytie.gameObject.SetActive(true);
		LeanTween.alpha(zakrytie, 1f, 0);
		LeanTween.alpha(zakrytie, 0f, 2f).setDelay(0.2f).setOnComplete(() => {
			zakrytie.gameObject.SetActive(false);
			StartCoroutine(AsynchronousLoad("_scene_medzi"));
		});

		// Kept so new_level can put the hero back where it began.
		original_poloha_hero = GameObject.Find("editacia/hero").transform.position;



		cesta = Application.persistentDataPath + "/levelky";

		// CreateDirectory only runs the first time, so the reads and writes below have a folder to
		// work in.
		if (!Directory.Exists(cesta)) {
			Directory.CreateDirectory(cesta);
		}
		print("cesta: " + cesta);
		// Restores the autosave slot. If that file is missing, nothing is built, but the load menu
		// is still hidden and the camera still moves to the hero.
		load_lists(true);

		List<string> souborky = new List<string> {
			"example 1.json", "example 2.json"
		};
		// A bundled example is copied in only when missing, so a player's edited copy is kept.
		// Resources.Load takes the name without its extension, so "example 1.json" is looked up as
		// "example 1".
		foreach (string s in souborky) {
			if (!File.Exists(cesta + "/" + s)) {
				string s_without_json = s.Replace(".json", string.Empty);

				TextAsset t = (TextAsset)Resources.Load(s_without_json);
				System.IO.File.WriteAllText(cesta + "/" + s, t.text);
			}
		}
	}

	/// <summary>
	/// Starts the load one frame later with activation held back. While activation is off, Unity
	/// stops progress at 0.9 and isDone stays false, so the loop yields every frame until
	/// spusti_nacitanu_scenu allows activation.
	/// </summary>
	IEnumerator AsynchronousLoad(string scene) {
		yield return null;
		//Begin to load the Scene you specify
		ao = SceneManager.LoadSceneAsync(scene);
		//Don't let the Scene activate until you allow it to
		ao.allowSceneActivation = false;
		while (!ao.isDone) {
			// Check if the load has finished
			if (ao.progress == 0.9f) {
			}
			yield return null;
		}
	}


	/// <summary>
	/// Fades the cover back in over 0.5 s and only then lets the preloaded scene activate, so the
	/// switch happens behind an opaque screen.
	/// </summary>
	public void spusti_nacitanu_scenu() {
		LeanTween.alpha(zakrytie, 0f, 0);
		zakrytie.gameObject.SetActive(true);
		LeanTween.alpha(zakrytie, 1f, .5f).setOnComplete(() => {
			ao.allowSceneActivation = true;
		});
	}


	/// <summary>
	/// Children are moved back in reverse index order because each SetParent takes one child out of
	/// obdlznik2, and going backwards keeps the remaining indexes valid. world position is kept.
	/// </summary>
	public void test_click() {
		for (int i = obdlznik2.childCount - 1; i >= 0; i--) {
			Transform t = obdlznik2.GetChild(i);
			t.SetParent(editacia.transform, true);
		}
		Camera.main.GetComponent<drag_camera_skript>().odprac_obdlznik();
		Camera.main.GetComponent<drag_camera_skript>().odznac_vsetko();
		// After 0.2 s the level is autosaved to "last_stand_here", the scene to open after the
		// in-between scene is set to "test_level", and the switch begins.
		LeanTween.delayedCall(0.2f, () => {
			save_lists(true);
			_menu.scena_po_medziscene = "test_level";
			spusti_nacitanu_scenu();
		});
	}



	public string device_id() {
		return SystemInfo.deviceUniqueIdentifier;
	}

    /// <summary>
    /// Sets the flag that delete_file uses to reopen this menu, slides properties01 to x 391, stops
    /// camera dragging, rebuilds the file rows and then shows the menu at once (duration 0).
    /// </summary>
    public void save_menu_prid() {
		save_menu_ukazane = true;
		LeanTween.moveX(properties01.GetComponent<RectTransform>(), 391, 0.5f);
		drag_camera_skript.zakaz_drag = true;
		nastav_save_menu();
		LeanTween.moveX(save_menu, 0, 0).setEase(LeanTweenType.easeOutBounce).setDelay(0);
		LeanTween.alpha(save_poz, 0.6f, 0).setEase(LeanTweenType.easeInCirc).setDelay(0);
	}

	/// <summary>
	/// Turns camera dragging back on and slides the menu off to x -2000 over 0.4 s.
	/// </summary>
	public void save_menu_odid() {
		save_menu_ukazane = false;
		drag_camera_skript.zakaz_drag = false;
		LeanTween.moveX(save_menu, -2000, 0.4f).setEase(LeanTweenType.easeOutBounce).setDelay(0);
		LeanTween.alpha(save_poz, 0.001f, 0).setEase(LeanTweenType.easeInCirc).setDelay(0);
	}

	/// <summary>
	/// Same pattern as save_menu_prid; the file rows are rebuilt only when the server flag is off.
	/// </summary>
	public void load_menu_prid() {
		load_menu_ukazane = true;
		LeanTween.moveX(properties01.GetComponent<RectTransform>(), 391, 0.5f);
		drag_camera_skript.zakaz_drag = true;

		if (ukladanie_suboru_na_server) {



		} else {
			nastav_load_menu();
		}



		LeanTween.moveX(load_menu, 0, 0).setEase(LeanTweenType.easeOutBounce).setDelay(0);
		LeanTween.alpha(load_poz, 0.6f, 0).setEase(LeanTweenType.easeInCirc).setDelay(0);
	}

	/// <summary>
	/// Clearing load_menu_ukazane stops delete_file from reopening this menu.
	/// </summary>
	public void load_menu_odid() {
		load_menu_ukazane = false;
		drag_camera_skript.zakaz_drag = false;

		LeanTween.moveX(load_menu, -2000, 0.4f).setEase(LeanTweenType.easeOutBounce).setDelay(0);
		LeanTween.alpha(load_poz, 0.001f, 0).setEase(LeanTweenType.easeInCirc).setDelay(0);
	}

	/// <summary>
	/// Dragging stays off while the background picker is shown; nastav_background closes it again.
	/// </summary>
	public void background_menu_prid() {
		drag_camera_skript.zakaz_drag = true;
		LeanTween.moveX(background_menu, 0, 0).setEase(LeanTweenType.easeOutBounce).setDelay(0);
	}

	public void background_menu_odid() {
		drag_camera_skript.zakaz_drag = false;
		LeanTween.moveX(background_menu, -2000, 0.4f).setEase(LeanTweenType.easeOutBounce).setDelay(0);
	}



	/// <summary>
	/// Any earlier slide and delayed hide are cancelled so repeated messages restart from the top.
	/// The message hides itself after 4 s.
	/// </summary>
	public void info_load_prid(string txt) {
		// The message is set first; the panel then jumps to y 100 and slides to y -45 over 0.5 s.
		info_load.transform.Find("textik").GetComponent<TMPro.TextMeshProUGUI>().text = txt;
		LeanTween.cancel(info_load.gameObject);
		LeanTween.moveY(info_load, 100f, 0);
		LeanTween.moveY(info_load, -45, 0.5f);
		LeanTween.delayedCall(info_load.gameObject, 4f, () => {
			info_load_odid();
		});
	}

	public void info_load_odid() {
		// info_load is never assigned when Start returns early in "scene_created", so the null
		// check keeps a late call from failing there.
		if (info_load != null)
			LeanTween.moveY(info_load, 100f, 2f);

	}


	/// <summary>
	/// Serializes every active vlastnosti_obj under editacia. With last_stand true it writes the
	/// autosave slot quietly; with it false it checks the typed name, writes that file, and then
	/// also refreshes the autosave.
	/// </summary>
	public void save_lists(bool last_stand) {

		level_name = level_name_inputfield.text;
		// The empty check comes first so Substring(0, 1) never runs on an empty string. Names that
		// start with a space or "/" are rejected only for a manual save.
		if (level_name == string.Empty || level_name.Substring(0, 1) == " " || level_name.Substring(0, 1) == "/") {
			if (!last_stand) {
				info_load_prid("type the name!");
				return;

			}
		}

		// The two bundled examples and the autosave slot are reserved names for a manual save. A
		// last_stand save goes on because its name is replaced below.
		if (!last_stand && (level_name == "example 1" || level_name == "example 2" || level_name == "last_stand_here")) {
			info_load_prid("this file can not \nbe overwritten!");
			return;
		}

		description = description_inputfield.text;


		Camera.main.GetComponent<drag_camera_skript>().normal_btn_click();  //odznaci vsetko a prida joint
		// Each object's vars are refreshed from its live transform before the array is built, so
		// what is saved matches the scene rather than the values last stored in vars.
		vlastnosti_obj[] children = editacia.GetComponentsInChildren<vlastnosti_obj>();
		vars = new vars[children.Length];

		for (int i = 0; i < children.Length; i++) {

			children[i].vars.name = children[i].transform.name;
			children[i].vars.position = children[i].transform.position;
			children[i].vars.rotation = children[i].transform.rotation.eulerAngles;
			children[i].vars.scale = children[i].transform.localScale;
			children[i].vars.description = description;
			children[i].vars.background = background;
			// Color is saved only for objects marked ukaz_color that have a SpriteRenderer; the
			// others keep the color already in their vars.
			if (children[i].ukaz_color) {
				if (children[i].GetComponent<SpriteRenderer>() != null) {
					children[i].vars.color = children[i].GetComponent<SpriteRenderer>().color;
				}
			}

			vars[i] = children[i].vars;

		}
        // The pretty-printed form matters: vymaz_zbytocnosti_z_json expects one field per line,
        // with the key starting at column 13.
        jsonko = JsonHelper.ToJson<vars>(vars, true);

        vymaz_zbytocnosti_z_json();
		// The header is looked up with the typed name, before the autosave rename below, so an
		// autosave takes rating, played and author from the file of the same name when it exists.
		pridaj_vseobecne_do_jsonko();


		if (last_stand) {
			level_name = "last_stand_here";
		}
		try {

			if (ukladanie_suboru_na_server && !last_stand) {  //last_stand sa nemoze ukladat na server


            } else {
				// A name with characters the file system rejects makes WriteAllText throw, which
				// ends in the "invalid file name" message.
				System.IO.File.WriteAllText(cesta + "/" + level_name + ".json", jsonko);
				Debug.Log("Saved to : " + cesta + "/" + level_name + ".json");
			}

			// A manual save calls this method again with last_stand true, so the autosave slot
			// always matches the last manual save; the menu closes after that.
			if (!last_stand) {
                info_load_prid("game saved as \n" + level_name);
				save_lists(true);
				save_menu_odid();
			}


		} catch (Exception) {
            info_load_prid("invalid file name");
        }
			
		
	}

	public void pridaj_vseobecne_do_jsonko() {
		// A level saved under a new name is the player's; saving over a file keeps that file's header.
		if (File.Exists(cesta + "/" + level_name + ".json")) {
			// nacitaj_vseobecne_info_zo_suboru first resets the three fields and then fills them
			// from that file's header, so overwriting a level keeps its counts.
			nacitaj_vseobecne_info_zo_suboru(level_name + ".json");
		} else {
			rating = 0;
			played = 0;
			author = "player";
		}
		// The header the loaders read back: each key at index 2, its value from index 9.
		jsonko = "//rating:" + rating + "\n//played:" + played + "\n//author:" + author + "\n" + jsonko;
	}


	/// <summary>
	/// Resets the editor to an empty level. Any selection is released into editacia first, and the
	/// camera, dragging, the hero's position and the confirmation prompt are then put back to how
	/// Start found them.
	/// </summary>
	public void new_level() {
		Camera.main.GetComponent<drag_camera_skript>().odprac_obdlznik();
		for (int i = obdlznik2.childCount - 1; i >= 0; i--) {
			Transform t = obdlznik2.GetChild(i);
			t.SetParent(editacia.transform, true);
		}
		Camera.main.GetComponent<drag_camera_skript>().odznac_vsetko();


		// Only the hero and objects whose names contain "obdlznik" or "ikona" survive. Destroy
		// takes effect at the end of the frame, so iterating editacia while destroying is fine.
		foreach (Transform t in editacia) {
			if (!(t.name == "hero" || t.name.IndexOf("obdlznik") > -1 || t.name.IndexOf("ikona") > -1)) {
				Destroy(t.gameObject);
			}
		}
		Camera.main.orthographicSize = camera_size_original;
		Camera.main.transform.position = camera_position_original;

		Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = false;

		otazka_new_level_odid();

        GameObject.Find("editacia/hero").transform.position = original_poloha_hero;
        sveng_na_panka();
    }

	public void otazka_new_level_prid() {
		otazka_new_level.SetActive(true);
	}

	public void otazka_new_level_odid() {
		otazka_new_level.SetActive(false);
	}

	/// <summary>
	/// posledny_stav true loads the autosave slot, and false loads the selected row. Either way the
	/// level is cleared first, except for the hero and the obdlznik and ikona objects.
	/// </summary>
	public void load_lists(bool posledny_stav) {


		// The message goes through the save_load component found on editacia.
		if (vyznaceny_subor == string.Empty && !posledny_stav) {
			save_load s = editacia.GetComponent<save_load>();
			s.info_load_prid("no file selected");
			return;
		}

		// The rectangle and selection clean-up is skipped for the autosave load that Start runs.
		if (!posledny_stav) {
			Camera.main.GetComponent<drag_camera_skript>().odprac_obdlznik();
			//osadi obdlzniky pod editaciu
			for (int i = obdlznik2.childCount - 1; i >= 0; i--) {
				Transform t = obdlznik2.GetChild(i);
				t.SetParent(editacia.transform, true);
			}
			Camera.main.GetComponent<drag_camera_skript>().odznac_vsetko();
		}

		// hero nedestroyujem lebo je inak na kamere 
		foreach (Transform t in editacia) {
			if (!(t.name == "hero" || t.name.IndexOf("obdlznik") > -1 || t.name.IndexOf("ikona") > -1)) {
				Destroy(t.gameObject);
			}
		}

        
		if (!posledny_stav) {
			filename = vyznaceny_subor;
        } else {
			filename = "last_stand_here";
		}


		string filePath = cesta + "/" + filename + ".json";


		print("path: " + filePath);
		nacitany_json = string.Empty;

		// The autosave is always read from disk, even when the server flag is set.
		if (!ukladanie_suboru_na_server || posledny_stav) {
			if (File.Exists(filePath)) {
				StreamReader reader = new StreamReader(filePath);
				nacitany_json = reader.ReadToEnd();
				reader.Close();
				// Header lines have to be removed before parsing; they also refresh rating, played
				// and author as they are removed.
				vymaz_poznamky_z_nacitany_json();
				// An error while parsing or while building shows "invalid file". The old level was
				// already destroyed above, so whatever was built before the error stays in place.
				try {
					vars_nacitane = JsonHelper.FromJson<vars>(nacitany_json);
					vytvor_level_z_json(vars_nacitane);
					print(vars_nacitane);
				} catch {
                    info_load_prid("invalid file");
                }
			}


			// These run even when the file is missing, so the menu still closes and the camera
			// still moves to the hero.
			load_menu_odid();
			Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = false;
			sveng_na_panka();

		} else {

		}

	}

    /// <summary>
    /// x and y are tweened separately over 1 s toward the hero's current position.
    /// </summary>
    public void sveng_na_panka() {
        LeanTween.moveX(Camera.main.gameObject, GameObject.Find("editacia/hero").transform.position.x, 1).setEaseOutCirc();
        LeanTween.moveY(Camera.main.gameObject, GameObject.Find("editacia/hero").transform.position.y, 1).setEaseOutCirc();

    }

	/// <summary>
	/// Removes every line that starts with "//" and stores the header values it finds. The header
	/// value is taken from index 9 to the end: "//rating:4.5" gives 4.5, and text that fails to
	/// parse sets the field to 0.
	/// </summary>
	public void vymaz_poznamky_z_nacitany_json() {
		List<string> lin = nacitany_json.Split(new[] { "\n" }, System.StringSplitOptions.None).ToList();
		for (int i = 0; i < lin.Count; i++) {
			if (lin[i].IndexOf("//") == 0) {
				//nastavi hodnoty rating,played,author z posledneho nacitaneho leveliku
				if (lin[i].IndexOf("rating") == 2) {
					float.TryParse(lin[i].Substring(9, lin[i].Length - 9), out rating);
					print("rating :  " + rating);
				}
				if (lin[i].IndexOf("played") == 2) {
					int.TryParse(lin[i].Substring(9, lin[i].Length - 9), out played);
					print("played :  " + played);
				}
				if (lin[i].IndexOf("author") == 2) {
					author = lin[i].Substring(9, lin[i].Length - 9);
					print("author :  " + author);
				}
				// Stepping i back after RemoveAt makes the line that moved into slot i get checked
				// too.
				lin.RemoveAt(i);
				i--;
			}
		}
		// The remaining lines are joined again for JsonHelper.FromJson.
		nacitany_json = string.Join(System.Environment.NewLine, lin.ToArray());
		print("nacitany_json: \n" + nacitany_json);

	}

	/// <summary>
	/// Builds the editor objects from the parsed array. The ids, joint links and groups are fixed
	/// up at the end, once every object exists.
	/// </summary>
	public void vytvor_level_z_json(vars[] vars) {

		GameObject menu_obj = GameObject.Find("menu");
    	// A first guess only; nastav_najvyssie_id replaces it with the largest real id plus one.
    	drag_camera_skript.id = vars.Length + 1;

        foreach (vars vr in vars) {

            GameObject obj;
			// Any entry without "hero" in its name is cloned from the template named after it, for
			// example "joint01" from "joint01_menu"; a name with no such template makes Find
			// return null and throws.
			if (vr.name.IndexOf("hero") == -1) {
                Transform rodic_z_menu = GameObject.Find(vr.name + "_menu").transform;
                obj = Instantiate(rodic_z_menu.gameObject);

			} else {
                // The hero already exists in the scene and is reused. The background is set from
                // its entry because only the hero's entry keeps that field after stripping.
                obj = editacia.Find("hero").gameObject; // hero nie je z menu
                nastav_background(vr.background);
            }
			obj.transform.parent = editacia;
			obj.name = vr.name;
			// The loaded vars become the object's data, so the next save starts from these values.
			obj.GetComponent<vlastnosti_obj>().vars = vr;
			obj.transform.position = vr.position;
			obj.transform.localScale = vr.scale;
			obj.transform.rotation = Quaternion.Euler(vr.rotation);
			if (obj.GetComponent<vlastnosti_obj>().ukaz_color) {
				obj.GetComponent<SpriteRenderer>().color = vr.color;
			}

			// "text" is treated as the placeholder; any other value is shown on the object's
			// input_txt child.
			if (vr.text != "text") {
				obj.transform.Find("input_txt").GetComponent<TMPro.TextMeshPro>().text = vr.text;
			}

		}


		nastav_najvyssie_id();
		nastav_connected_body_pre_joint();
		nastav_groups_pri_vytvoreni_level();
	}

	/// <summary>
	/// Sets the next id to hand out to one more than the largest id in use, counting inactive
	/// objects too; ids 1, 4 and 7 give 8.
	/// </summary>
	private void nastav_najvyssie_id() {
		List<int> id_list = new List<int>();

		mys_detektor[] children = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < children.Length; i++) {
			id_list.Add(children[i].GetComponent<vlastnosti_obj>().vars.id);
			
		}
		drag_camera_skript.id = Mathf.Max(id_list.ToArray()) + 1;
	}

	/// <summary>
	/// Links each object whose name contains "joint" to the Rigidbody of the object whose id equals
	/// its connected_body_id. If several match, the last one wins; if none matches, connected_body
	/// is left as it was.
	/// </summary>
	private void nastav_connected_body_pre_joint() {
		mys_detektor[] children = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < children.Length; i++) {
			string ob_name = children[i].GetComponent<vlastnosti_obj>().vars.name;
			if (ob_name.IndexOf("joint") > -1) {
				int id_body = children[i].GetComponent<vlastnosti_obj>().vars.connected_body_id;
				foreach (mys_detektor s in children) {
					if (id_body == s.GetComponent<vlastnosti_obj>().vars.id) {
						children[i].GetComponent<vlastnosti_obj>().connected_body = s.GetComponent<Rigidbody>();
					}
				}
			}
		}

	}

	/// <summary>
	/// Each object with a non-zero group_number gets its own group_skript that lists every object
	/// with that number, itself included, so a group of three gives three components with three
	/// entries each.
	/// </summary>
	private void nastav_groups_pri_vytvoreni_level() {
		mys_detektor[] children = editacia.GetComponentsInChildren<mys_detektor>(true);
		for (int i = 0; i < children.Length; i++) {
			int gn = children[i].GetComponent<vlastnosti_obj>().vars.group_number;
			if (gn != 0) {
				group_skript g = children[i].gameObject.AddComponent<group_skript>();
				g.poradove_cislo = gn;
				foreach(mys_detektor s in children) {
					if (gn == s.GetComponent<vlastnosti_obj>().vars.group_number) {
						g.objekty.Add(s.gameObject);
					}
				}
			}
		}

		// The next group number is set to the highest number found plus one, so groups 2 and 5
		// give 6. With no groups the value is left as it was.
		List<int> group = new List<int>();
		group_skript[] group_skripty = editacia.GetComponentsInChildren<group_skript>(true);
		foreach (group_skript g in group_skripty) {
			group.Add(g.poradove_cislo);
			drag_camera_skript.poradove_cislo_group = group.Max() + 1;
		}
	}

	/// <summary>
	/// Removes fields that do not apply to each object from the pretty-printed jsonko. A line whose
	/// key at column 13 is "name" picks the list of fields to drop for that object, and the list
	/// stays in force for the lines after it until the next "name" line.
	/// </summary>
	private void vymaz_zbytocnosti_z_json() {

        List<string> variables_to_delete = new List<string>();
         


        List<string> lin = jsonko.Split(new[] { "\n" }, System.StringSplitOptions.None).ToList();
        variables_to_delete.Clear();
        // The loop stops one line short of the end so lin[i + 1] always exists for the
        // trailing-comma check.
        for (int i = 0; i < lin.Count - 1; i++) {
            if (lin[i].IndexOf("name") == 13) {
                if (lin[i].Contains("joint01")) { 
                    variables_to_delete = new List<string> {
                        "color", "collide", "staticc", "density", "hero",
                        "limit_range", "upper_range", "lower_range", "use2_motor", "motor_force", "motor2_speed",
                        "text"
                    };
                } else if (lin[i].Contains("joint02")) {
                    variables_to_delete = new List<string> {
                        "color", "collide", "staticc", "density", "hero",
                        "limit_angle", "upper_angle", "lower_angle", "use_motor", "motor_torque", "motor_speed",
                        "text"
                    };
                } else if (lin[i].Contains("object")) {
                    // "connected" is matched only by where it starts, so it also removes the
                    // "connected_body_id" line.
                    variables_to_delete = new List<string> {
                        "limit_range", "upper_range", "lower_range", "use2_motor", "motor_force", "motor2_speed",
                        "hero",
                        "limit_angle", "upper_angle", "lower_angle", "use_motor", "motor_torque", "motor_speed",
                        "text", "connected"
                    };
                } else if (lin[i].Contains("hero")) {
                    variables_to_delete = new List<string> {
                        "color", "collide", "staticc", "density",
                        "limit_range", "upper_range", "lower_range", "use2_motor", "motor_force", "motor2_speed",
                        "limit_angle", "upper_angle", "lower_angle", "use_motor", "motor_torque", "motor_speed",
                        "text", "connected"
                    };
                }

                // Only the hero keeps background and description, which is why the loader reads
                // the background from the hero's entry.
                if (!lin[i].Contains("hero")) {
                    variables_to_delete.AddRange(new List<string> { "background", "description" });
                }
                if (lin[i].Contains("object11")) {
                    variables_to_delete.Remove("text");
                }
                // timer is kept only on joints.
                if (!lin[i].Contains("joint")) {
                    variables_to_delete.Add("timer");
                }
            }

            
			if (variables_to_delete.Count != 0) {
				foreach (string s in variables_to_delete) {
					if (lin[i].IndexOf(s) == 13) {
						// A color takes six lines, the opening line, r, g, b, a and the closing
						// brace, so six lines are removed at the same index.
						if (s == "color") {
                            if (lin[i-1].Substring(lin[i-1].Length - 1, 1) == "," && lin[i+1].IndexOf("}") >-1) { lin[i-1] = lin[i-1].Remove(lin[i-1].Length-1, 1); }

							lin.RemoveAt(i);
							lin.RemoveAt(i);
							lin.RemoveAt(i);
							lin.RemoveAt(i);
							lin.RemoveAt(i);
							lin.RemoveAt(i);
						} else {
							// If the removed field was the last in its object, the comma on the
							// line before is dropped so the JSON stays valid.
							if (lin[i - 1].Substring(lin[i - 1].Length - 1, 1) == "," && lin[i + 1].IndexOf("}") > -1) { lin[i - 1] = lin[i - 1].Remove(lin[i - 1].Length - 1, 1); }
							lin.RemoveAt(i);
							i--;
						}
					}

				}
			}

		}
		jsonko = string.Join(System.Environment.NewLine, lin.ToArray());
	}


    /// <summary>
    /// Stores the number for the next save and shows the matching one of the three backgrounds. Any
    /// number other than 1, 2 or 3 leaves all three hidden.
    /// </summary>
    public void nastav_background(int cislo) {
        background = cislo;
        print("background set to :" + cislo);
        Transform pozadia = GameObject.Find("Canvas_pozadie").transform;
		pozadia.Find("pozadie01").gameObject.SetActive(false);
		pozadia.Find("pozadie02").gameObject.SetActive(false);
		pozadia.Find("pozadie03").gameObject.SetActive(false);
		if (cislo == 1) {
			pozadia.Find("pozadie01").gameObject.SetActive(true);
		}
		if (cislo == 2) {
			pozadia.Find("pozadie02").gameObject.SetActive(true);
		}
		if (cislo == 3) {
			pozadia.Find("pozadie03").gameObject.SetActive(true);
		}
		background_menu_odid();
	}

    /// <summary>
    /// Rebuilds the load list from the folder, newest first. The template row is reused as the
    /// first entry, and the others are clones under the same grid.
    /// </summary>
    public void nastav_load_menu() {

		foreach (Transform t in riadok.transform.parent) {
			if (t.gameObject != riadok) {
				Destroy(t.gameObject);
			}
		}

		DirectoryInfo d = new DirectoryInfo(cesta);
		List<FileInfo> Files = new List<FileInfo>();
		Files = d.GetFiles("*.json").OrderByDescending(p => p.LastWriteTime).ToList();


		for (int i = 0; i < Files.Count; i++) {
			// The autosave slot is never listed.
			if (Files[i].Name.IndexOf("last_stand_here") > -1) {
				Files.RemoveAt(i);
			}
		}


		for (int i=0; i< Files.Count;i++) {
			FileInfo f = Files[i];
			if (i > 0) {
				copy = Instantiate(riadok, riadok.transform.parent);
			}

			GameObject copying = riadok;
			if (i > 0) {
				copying = copy;
			}


			// The header must be read for each file right before its row is filled, because
			// rating, played and author are shared fields.
			nacitaj_vseobecne_info_zo_suboru(f.Name);

			copying.transform.Find("filename/txt").GetComponent<Text>().text = f.Name.Replace(".json", string.Empty);
			copying.transform.Find("author/txt").GetComponent<Text>().text = author;
			copying.transform.Find("rating/txt").GetComponent<Text>().text = rating.ToString();
			copying.transform.Find("play_count/txt").GetComponent<Text>().text = played.ToString();
			// The "MMMM dd" format gives a full month name and a two-digit day, such as "March
			// 05".
			copying.transform.Find("created/txt").GetComponent<Text>().text = f.LastWriteTime.ToString("MMMM dd");

			copying.SetActive(true);
		}


		// Each row is given 50 units of height, so 4 files make the grid 200 tall.
		LeanTween.size(riadok.transform.parent.GetComponent<RectTransform>(), new Vector2(riadok.transform.parent.GetComponent<RectTransform>().rect.size.x, 50 * Files.Count), 0);


		foreach (FileInfo s in Files) {
			print("__________________" + s);
		}

		GameObject noFiles = load_menu.transform.Find("no_files").gameObject;
		// With no files, the template row is hidden and the "no_files" label is shown instead.
		if (Files.Count == 0) {
			riadok.SetActive(false);
			noFiles.SetActive(true);
		} else {
			riadok.SetActive(true);
			noFiles.SetActive(false);
		}
	}

    /// <summary>
    /// Same as nastav_load_menu for the save list, except that the newest file is selected and its
    /// name put into the input field, so a plain save overwrites it.
    /// </summary>
    public void nastav_save_menu() {

        foreach (Transform t in riadok_save.transform.parent) {
            if (t.gameObject != riadok_save) {
                Destroy(t.gameObject);
            }
        }

        DirectoryInfo d = new DirectoryInfo(cesta);
        List<FileInfo> Files = new List<FileInfo>();
        Files = d.GetFiles("*.json").OrderByDescending(p => p.LastWriteTime).ToList();
		for (int i = 0; i < Files.Count; i++) {
			if (Files[i].Name.IndexOf("last_stand_here") > -1) {
				Files.RemoveAt(i);
			}
		}

		for (int i=0; i< Files.Count; i++) {
			if (Files[i].Name.IndexOf("last_stand_here") == -1) {
				FileInfo f = Files[i];
				if (i > 0) {
					copy = Instantiate(riadok_save, riadok_save.transform.parent);
				}

				GameObject copying = riadok_save;
				if (i > 0) {
					copying = copy;
				}

				nacitaj_vseobecne_info_zo_suboru(f.Name);


				copying.transform.Find("filename/txt").GetComponent<Text>().text = f.Name.Replace(".json", string.Empty);
                copying.transform.Find("author/txt").GetComponent<Text>().text = author;
                copying.transform.Find("rating/txt").GetComponent<Text>().text = rating.ToString();
                copying.transform.Find("play_count/txt").GetComponent<Text>().text = played.ToString();
                copying.transform.Find("created/txt").GetComponent<Text>().text = f.LastWriteTime.ToString("MMMM dd");

                copying.SetActive(true);

				if (i == 0) {
					UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(copying, null);
					level_name_inputfield.text = Files[i].Name.Replace(".json", string.Empty);
				}

			}

        }
        LeanTween.size(riadok_save.transform.parent.GetComponent<RectTransform>(), new Vector2(riadok_save.transform.parent.GetComponent<RectTransform>().rect.size.x, 50 * Files.Count), 0);

        GameObject noFiles = save_menu.transform.Find("no_files").gameObject;
        if (Files.Count == 0) {
            riadok_save.SetActive(false);
            noFiles.SetActive(true);
        } else {
            riadok_save.SetActive(true);
            noFiles.SetActive(false);
        }
	}

    /// <summary>
    /// Reads only the "//" header of one file into the shared rating, played and author fields; a
    /// file without it gives 0, 0 and "player". The list builders read these fields right after
    /// each call, so the call order matters.
    /// </summary>
    public void nacitaj_vseobecne_info_zo_suboru(string nazov_suboru) {
		// A file that is missing here makes the StreamReader throw, and the caller does not catch
		// it.
		string filePath = cesta + "/" + nazov_suboru;
		rating = 0;
		played = 0;
		author = "player";

		StreamReader reader = new StreamReader(filePath);
		string init_json_string = reader.ReadToEnd();
		reader.Close();

		List<string> lin = init_json_string.Split(new[] { "\n" }, System.StringSplitOptions.None).ToList();
		for (int i = 0; i < lin.Count; i++) {
			if (lin[i].IndexOf("//") == 0) {
				//nastavi hodnoty rating,played,author z posledneho nacitaneho leveliku
				if (lin[i].IndexOf("rating") == 2) {
					float.TryParse(lin[i].Substring(9, lin[i].Length - 9), out rating);
					print("rating :  " + rating);
				}
				if (lin[i].IndexOf("played") == 2) {
					int.TryParse(lin[i].Substring(9, lin[i].Length - 9), out played);
					print("played :  " + played);
				}
				if (lin[i].IndexOf("author") == 2) {
					author = lin[i].Substring(9, lin[i].Length - 9);
					print("author :  " + author);
				}
			}
		}
	}

	/// <summary>
	/// Stores the row's displayed name, which has no ".json", and brightens the load and delete
	/// buttons.
	/// </summary>
	public void vyznac_riadok(GameObject go) {
		print("vyznacujem");
		vyznaceny_subor = go.transform.Find("filename/txt").GetComponent<Text>().text;
		LeanTween.alpha(load_btn.GetComponent<RectTransform>(), 1f, 0.1f);
		LeanTween.alpha(delete_btn.GetComponent<RectTransform>(), 1f, 0.1f);
	}

	public void odznac_riadok() {

        // The clear runs 0.05 s later, so anything handled in between, such as a load or delete
        // button press, still sees the selected name.
        LeanTween.delayedCall(0.05f, () => {
			print("odznacujem");
			vyznaceny_subor = string.Empty;
			LeanTween.alpha(load_btn.GetComponent<RectTransform>(), 0.1f, 0.1f);
			LeanTween.alpha(delete_btn.GetComponent<RectTransform>(), 0.1f, 0.1f);

		});
	}

	/// <summary>
	/// Also copies the name into the input field so the next save overwrites that file; only the
	/// delete button is brightened.
	/// </summary>
	public void vyznac_riadok_save(GameObject go) {
		print("vyznacujem");
		vyznaceny_subor = go.transform.Find("filename/txt").GetComponent<Text>().text;
        level_name_inputfield.text = go.transform.Find("filename/txt").GetComponent<Text>().text;

        LeanTween.alpha(delete2_btn.GetComponent<RectTransform>(), 1f, 0.1f);
	}

	public void odznac_riadok_save() {

        LeanTween.delayedCall(0.05f, () => {
			print("odznacujem");
			vyznaceny_subor = string.Empty;
			LeanTween.alpha(delete2_btn.GetComponent<RectTransform>(), 0.1f, 0.1f);

		});
	}

	/// <summary>
	/// Deletes the selected file, except for the two bundled examples. After 0.25 s it reopens
	/// whichever menu is shown, which rebuilds its list without the deleted file.
	/// </summary>
	public void delete_file() {
		if (vyznaceny_subor == string.Empty)
			return;

		if (vyznaceny_subor == "example 1" || vyznaceny_subor == "example 2") {
			info_load_prid("this file can not \nbe deleted!");
			return;
		}
			

		print("mazem");

		string filePath = cesta + "/" + vyznaceny_subor + ".json";
		File.Delete(filePath);
		vyznaceny_subor = string.Empty;
        info_load_prid("file deleted");
        LeanTween.delayedCall(0.25f, () => {
            if (load_menu_ukazane) { load_menu_prid(); }
            if (save_menu_ukazane) { save_menu_prid(); }
        });
	}


		

}
