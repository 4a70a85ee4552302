// Scene builders: the objects of each scene that the scripts look up by name, built as the Unity
// editor's scene files would hold them. The tests use them too.
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Sounds the level's scripts play through Canvas/gramec.</summary>
    static readonly string[] zvuky = { "melodia2", "melodia3", "svih3", "potlesk1", "positivewin", "respawn", "coin_well_done", "hit01", "star_3", "button_click", "button_over" };

    public static void RegisterAll()
    {
        Host.RegisterScene("boot", Boot);
        Host.RegisterScene("_menu", Menu);
        Host.RegisterScene("_scene_medzi", SceneMedzi);
        Host.RegisterScene("level001", Level);
        Editor.Register();
    }

    /// <summary>
    /// The boot scene: load_scene opens "_menu" after one second; Canvas_singleton (singleton, admobdemo and
    /// its ad cover) stays for the whole run.
    /// </summary>
    public static void Boot()
    {
        new GameObject("boot").AddComponent<load_scene>();
        GameObject singleton = Node("Canvas_singleton", null, 0, 0);
        singleton.AddComponent<singleton>();
        singleton.AddComponent<admobdemo>();
        Ui<Image>("zakrytie_reklama", singleton.transform).gameObject.SetActive(false);
    }

    /// <summary>The menu scene: _menu reads the saved progress back as it starts; its camera, the sounds under Canvas/gramec and the purchase panel.</summary>
    public static void Menu()
    {
        new GameObject("_menu").AddComponent<_menu>();
        GameObject cam = Node("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Gramec(Node("Canvas", null, 0, 0).transform, new[] { "positivewin", "button_click", "button_over" });
        Nakup();
    }

    /// <summary>The loading screen: preloader_skript fills Canvas/bar, then opens _menu.scena_po_medziscene.</summary>
    public static void SceneMedzi()
    {
        new GameObject("preloader").AddComponent<preloader_skript>();
        Ui<Image>("bar", Node("Canvas", null, 0, 0).transform).fillAmount = 0;
    }

    /// <summary>
    /// Stage 1's scene: the level's camera and HUD, the hero (torso at 0, 3), a star at x 4, a rock to walk under
    /// at x 8 (sub-level 1's challenges), the finish at x 12, borders at -6 and 18, and the purchase panel.
    /// </summary>
    public static void Level()
    {
        Transform prvky = Hud();
        new GameObject("vytvor_panka").AddComponent<vytvor_panka_skript>();
        Node("border_left", prvky, -6, 0);
        Node("border_right", prvky, 18, 0);

        Hero.Build(new Vector3(0, 3, 0));
        GameObject star = Zone("star01", prvky, 4, 3, 1);
        star.AddComponent<Rigidbody>().isKinematic = true;
        Node("hovering_star", star.transform, 4, 3).AddComponent<Animation>();
        star.AddComponent<star_skript>();
        GameObject rock = Node("kamen", prvky, 8, 6);
        rock.AddComponent<BoxCollider>();
        rock.AddComponent<Rigidbody>().isKinematic = true;
        rock.AddComponent<predmet_dotknuty_skript>();
        Zone("prebehavac", prvky, 8, 3, 6).AddComponent<prebehavac_skript>();
        Zone("ciel", prvky, 12, 3, 6).AddComponent<ciel_skript>();
        Nakup();
    }

    /// <summary>
    /// What a level scene (level001, test_level) holds around the level: the camera with _game, the
    /// "prvky" and "bordel" holders, the Canvas with the HUD texts, the fail and well-done panels, the
    /// rating and task panels, the star slots, the controls and the options, and Canvas_zakrytie.
    /// Returns prvky.
    /// </summary>
    public static Transform Hud()
    {
        GameObject cam = Node("Main Camera", null, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<_game>();
        cam.AddComponent<Awesome2DCamera>();
        cam.AddComponent<set_cursor>();
        Transform prvky = Node("prvky", null, 0, 0).transform;
        Node("bordel", null, 0, 0);

        GameObject hlavicka = Node("hlavicka", null, 0, 0);
        hlavicka.AddComponent<info_menu_script>();
        Transform canvas = Node("Canvas", hlavicka.transform, 0, 0).transform;
        Gramec(canvas, zvuky);
        Ui<TextMeshProUGUI>("time_txt", canvas);
        Ui<TextMeshProUGUI>("level_txt", canvas);
        Ui<TextMeshProUGUI>("napoveda_txt", canvas);
        Ui<Text>("log_txt", canvas);
        Transform zivoty = Ui<TextMeshProUGUI>("zivoty_txt", canvas).transform;
        Rect("particles_zivoty", zivoty).gameObject.AddComponent<ParticleSystem>();
        Rect("particles_zivoty_failed", zivoty).gameObject.AddComponent<ParticleSystem>();
        RectTransform failed = Rect("failed", canvas);
        failed.anchoredPosition = new Vector2(-1600, 0);
        Transform tlacidla = Rect("buttons", failed);
        Rect("restart_btn2", tlacidla);
        Rect("continue_btn2", tlacidla);

        Transform wd = Rect("well_done", canvas);
        foreach (string t in new[] { "score_txt", "ulohy_txt", "time_txt", "napis_txt" }) Ui<TextMeshProUGUI>(t, wd);
        Rect("particles_gems", Ui<TextMeshProUGUI>("gems_txt", wd).transform).gameObject.AddComponent<ParticleSystem>();
        tlacidla = Rect("buttons", wd);
        foreach (string t in new[] { "no_ads_btn", "restart_btn2", "continue_btn2" }) Rect(t, tlacidla);
        Transform hviezdy = Rect("hviezdy", wd);
        foreach (string t in new[] { "hviezda01", "hviezda02", "hviezda03" }) Rect(t, hviezdy);
        Rect("particles_peniaze", wd).gameObject.AddComponent<ParticleSystem>();
        wd.gameObject.AddComponent<well_done_skript>();

        Rect("rating_menu1", canvas).anchoredPosition = new Vector2(-6000, 0);
        Rect("rating_menu2", canvas).anchoredPosition = new Vector2(-6000, 0);
        RectTransform info = Rect("info_menu", canvas);
        info.anchoredPosition = new Vector2(-6000, 0);
        Ui<TextMeshProUGUI>("ulohy2_txt", info);
        Rect("info_btn", canvas);
        Transform hviezdicky = Node("hviezdicky", canvas, -3, 5).transform;
        foreach (string t in new[] { "h1", "h2", "h3" })
        {
            Image slot = Ui<Image>(t, hviezdicky);
            slot.enabled = false;
            Node("particles", slot.transform, 0, 5).SetActive(false);
        }
        Hero.BuildControls(canvas);
        Options(canvas);
        Ui<Image>("zakrytie", Node("Canvas_zakrytie", null, 0, 0).transform);
        return prvky;
    }

    /// <summary>Canvas/gramec: PlaySound and a named AudioSource for each sound the scene's scripts play.</summary>
    static void Gramec(Transform canvas, string[] mena)
    {
        GameObject gramec = Node("gramec", canvas, 0, 0);
        gramec.AddComponent<PlaySound>();
        foreach (string z in mena) Node(z, gramec.transform, 0, 0).AddComponent<AudioSource>().clip = new AudioClip(z, 1);
    }

    /// <summary>The purchase panel off screen: Canvas_nakup/nakup_menu with its texts, nakup_menu_skript and Purchaser.</summary>
    static void Nakup()
    {
        GameObject canvas = Node("Canvas_nakup", null, 0, 0);
        RectTransform menu = Rect("nakup_menu", canvas.transform);
        menu.anchoredPosition = new Vector2(2500, 0);
        Ui<TextMeshProUGUI>("textik1", menu);
        Ui<TextMeshProUGUI>("textik2", Rect("ok_btn", menu));
        canvas.AddComponent<nakup_menu_skript>();
        canvas.AddComponent<Purchaser>();
    }

    /// <summary>The sound settings under the Canvas: player_prefs on "options_menu" and its music and effects toggles, on one mixer.</summary>
    public static player_prefs Options(Transform canvas)
    {
        Transform options = Rect("options_menu", canvas);
        Ui<Image>("options_pozadie", options);
        player_prefs pp = options.gameObject.AddComponent<player_prefs>();
        pp.masterMixer = new AudioMixer("master");
        foreach (string t in new[] { "music_toggle", "sound_fx_toggle" })
        {
            prepni_button b = Ui<Image>(t, options).gameObject.AddComponent<prepni_button>();
            b.masterMixer = pp.masterMixer;
            b.pp = pp;
        }
        return pp;
    }

    public static GameObject Node(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A trigger box of the given height, one unit wide.</summary>
    static GameObject Zone(string name, Transform parent, float x, float y, float height)
    {
        GameObject go = Node(name, parent, x, y);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(1, height, 1);
        box.isTrigger = true;
        return go;
    }

    internal static RectTransform Rect(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return (RectTransform)go.transform;
    }

    public static T Ui<T>(string name, Transform parent) where T : Component
    {
        return Rect(name, parent).gameObject.AddComponent<T>();
    }
}
