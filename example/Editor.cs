// The level editor's scenes: "level_editor" (save_load and the editor camera, the handles, the menus
// and a "<name>_menu" template for each object kind the example levels use) and "test_level" (plays
// the edited level in the level scene's HUD, with the "panko" prefab it spawns). Only the objects the
// scripts look up.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Editor
{
    /// <summary>The object kinds: a box, a ball, the hinge joint01 and the slider joint02.</summary>
    public static readonly string[] druhy = { "object01", "object02", "joint01", "joint02" };

    public static void Register()
    {
        Host.RegisterScene("level_editor", LevelEditor);
        Host.RegisterScene("test_level", TestLevel);
    }

    /// <summary>
    /// The editor: the camera with drag_camera_skript, "editacia" with save_load, the hero, the
    /// selection rectangle "obdlznik" and its holder "obdlznik2", the handles under "ikony", the
    /// templates under "menu", the backgrounds and the save, load, background and info panels.
    /// </summary>
    public static void LevelEditor()
    {
        GameObject cam = Scenes.Node("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        drag_camera_skript drag = cam.AddComponent<drag_camera_skript>();

        Transform editacia = Scenes.Node("editacia", null, 0, 0).transform;
        GameObject hero = Scenes.Node("hero", editacia, -4, 0);
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<BoxCollider>();
        hero.AddComponent<mys_detektor>();
        hero.AddComponent<vlastnosti_obj>().vars.name = "hero";

        // The rectangle is a unit box scaled to the selection; its corners carry the scale handles.
        GameObject obdlznik = Scenes.Node("obdlznik", editacia, 0, 0);
        obdlznik.AddComponent<SpriteRenderer>();
        obdlznik.AddComponent<BoxCollider>();
        Scenes.Node("edge_right", obdlznik.transform, 0.5f, 0.5f);
        Scenes.Node("edge_left", obdlznik.transform, -0.5f, -0.5f);
        obdlznik.SetActive(false);
        drag.obdlznik = obdlznik;
        // scale_object_skript sizes its helper by the drag ratio / 100, so the holder is 100 wide.
        Scenes.Node("obdlznik2", editacia, 0, 0).transform.localScale = new Vector3(100, 100, 1);

        Transform ikony = Scenes.Node("ikony", null, 0, 0).transform;
        GameObject move = Scenes.Node("ikona_move", ikony, 0, 0);
        move.AddComponent<SpriteRenderer>();
        move.AddComponent<velkost_podla_kamery>().koef = 5;
        foreach (string meno in new[] { "ikona_right", "ikona_left" })
        {
            GameObject handle = Scenes.Node(meno, move.transform, 0, 0);
            handle.AddComponent<SpriteRenderer>();
            handle.AddComponent<BoxCollider>();
            handle.AddComponent<scale_object_skript>();
        }
        GameObject rotate = Scenes.Node("ikona_rotate", ikony, 0, 0);
        rotate.AddComponent<SpriteRenderer>();
        rotate.AddComponent<SphereCollider>();
        rotate.AddComponent<rotate_object_skript>();
        rotate.AddComponent<velkost_podla_kamery>().koef = 5;
        move.SetActive(false);
        rotate.SetActive(false);

        Menu();
        Pozadia();

        Transform canvas = Scenes.Node("Canvas", null, 0, 0).transform;
        Scenes.Rect("properties01", canvas);
        RectTransform save = Panel("save_menu", "save_pozadie", canvas);
        Scenes.Ui<InputField>("level_name_inputfield", save);
        Scenes.Ui<InputField>("description_inputfield", save);
        Scenes.Rect("save_level", save);
        Scenes.Rect("delete_btn", save);
        RectTransform load = Panel("load_menu", "load_pozadie", canvas);
        Scenes.Rect("load_btn", load);
        Scenes.Rect("delete_btn", load);
        Scenes.Rect("background_menu", canvas).anchoredPosition = new Vector2(-2000, 0);
        RectTransform info = Scenes.Rect("info_load", canvas);
        info.anchoredPosition = new Vector2(0, 100);
        Scenes.Ui<TextMeshProUGUI>("textik", info);
        Scenes.Rect("otazka_new_level", Scenes.Rect("new_btn", canvas));
        Scenes.Ui<Image>("zakrytie", Scenes.Node("Canvas_zakrytie", null, 0, 0).transform);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // Last, so its Start finds the objects above.
        editacia.gameObject.AddComponent<save_load>();
    }

    /// <summary>
    /// The test play: the level scene's camera and HUD (Scenes.Hud), and test_level on "editacia", which
    /// builds the saved level 0.5 s after the start from the templates under "menu" (whose camera it
    /// switches off) and the "panko" prefab. The camera's Awesome2DCamera starts disabled: its Start
    /// needs "panko/ragdoll_panko", which comes only with the level; test_level points it at the hero
    /// then (Start2).
    /// </summary>
    public static void TestLevel()
    {
        Host.RegisterPrefab("panko", () => Hero.Build(Vector3.zero));
        Scenes.Hud();
        Camera.main.GetComponent<Awesome2DCamera>().enabled = false;
        Menu();
        Pozadia();
        Scenes.Node("editacia", null, 0, 0).AddComponent<test_level>();
    }

    /// <summary>The object menu: its camera and a "&lt;name&gt;_menu" template of each kind, kinematic while edited, and the finish.</summary>
    static void Menu()
    {
        Transform menu = Scenes.Node("menu", null, 30, 0).transform;
        Scenes.Node("menu_camera", menu, 30, 0, -10).AddComponent<Camera>();
        float y = 3;
        foreach (string druh in druhy)
        {
            GameObject t = Scenes.Node(druh + "_menu", menu, 30, y--);
            t.AddComponent<SpriteRenderer>();
            t.AddComponent<mys_detektor>();
            vlastnosti_obj v = t.AddComponent<vlastnosti_obj>();
            v.vars.name = druh;
            if (druh.IndexOf("object") > -1)
            {
                if (druh == "object02")
                {
                    t.AddComponent<SphereCollider>();
                    v.moj_keep_ratio = true;
                }
                else
                {
                    t.AddComponent<BoxCollider>();
                }
                t.AddComponent<Rigidbody>().isKinematic = true;
                v.ukaz_color = v.ukaz_collide = v.ukaz_density = v.ukaz_soft = true;
            }
            else
            {
                // A joint marker: its gizmo line and a small collider to pick it by.
                t.AddComponent<LineRenderer>();
                t.AddComponent<SphereCollider>().radius = 0.2f;
            }
            if (druh == "joint02")
            {
                t.AddComponent<Rigidbody>().isKinematic = true;
                Scenes.Node("obr_limit_lower", t.transform, 30, y).AddComponent<SpriteRenderer>();
                Scenes.Node("obr_limit_upper", t.transform, 30, y + 1).AddComponent<SpriteRenderer>();
            }
        }
        // The finish: a trigger the hero's torso wins the level in.
        GameObject ciel = Scenes.Node("ciel_menu", menu, 30, y);
        ciel.AddComponent<SpriteRenderer>();
        ciel.AddComponent<BoxCollider>().isTrigger = true;
        ciel.AddComponent<mys_detektor>();
        ciel.AddComponent<vlastnosti_obj>().vars.name = "ciel";
        ciel.AddComponent<ciel_skript>();
    }

    static void Pozadia()
    {
        Transform pozadie = Scenes.Node("Canvas_pozadie", null, 0, 0).transform;
        foreach (string p in new[] { "pozadie01", "pozadie02", "pozadie03" }) Scenes.Ui<Image>(p, pozadie);
    }

    /// <summary>A file panel off screen: its backdrop, the "no_files" note and the row template under scrollrect/grid.</summary>
    static RectTransform Panel(string name, string pozadie, Transform canvas)
    {
        RectTransform panel = Scenes.Rect(name, canvas);
        panel.anchoredPosition = new Vector2(-2000, 0);
        Scenes.Ui<Image>(pozadie, panel);
        Scenes.Rect("no_files", panel);
        Transform riadok = Scenes.Rect("riadok", Scenes.Rect("grid", Scenes.Rect("scrollrect", panel)));
        foreach (string stlpec in new[] { "filename", "author", "rating", "play_count", "created" }) Scenes.Ui<Text>("txt", Scenes.Rect(stlpec, riadok));
        return panel;
    }
}
