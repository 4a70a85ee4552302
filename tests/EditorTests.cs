/*
 * Drives the level editor scene through the game's own menu methods and the Host's simulated
 * frames, mouse, wheel and trigger events, then checks the level files, the rebuilt objects and
 * the HUD. EditorTestBase holds the shared steps; Otvor must run first in every test, because it
 * fills sl and cesta, which the other helpers and the checks read. Each test class resets the Host
 * and registers the scenes in its constructor, and xUnit builds a new instance for each test, so
 * every test starts from a fresh scene and folder state. TestPlayTests also sets save_load's and
 * _menu's static fields and records the order of scene changes in sceny.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level editor scene and the helpers the editor tests share.</summary>
public abstract class EditorTestBase
{
    /// <summary>
    /// The editor's save_load on "editacia"; null until Otvor has run.
    /// </summary>
    protected save_load sl;
    /// <summary>
    /// The levels folder, ending in a slash so that a name plus ".json" gives a file path.
    /// </summary>
    protected string cesta;

    protected void Otvor()
    {
        Host.LoadScene("level_editor");
        // The scene's start-up runs in these two frames; the restart test depends on the autosave
        // already being rebuilt when Otvor returns.
        Host.Frames(2);
        sl = GameObject.Find("editacia").GetComponent<save_load>();
        cesta = Application.persistentDataPath + "/levelky/";
    }

    /// <summary>
    /// Returns the row whose filename label shows that exact name, or null; the tests rely on null
    /// to assert that a file is not listed. Only direct children of the grid are searched.
    /// </summary>
    protected static GameObject Riadok(string menu, string meno)
    {
        foreach (Transform t in GameObject.Find(menu + "/scrollrect/grid").transform)
        {
            if (t.Find("filename/txt").GetComponent<Text>().text == meno) return t.gameObject;
        }
        return null;
    }

    /// <summary>The load menu: pick the row, press Load.</summary>
    protected void Nacitaj(string meno)
    {
        // The menu is opened first so that its rows reflect the folder as it is now; a file
        // written just before, such as bad.json, is then listed.
        sl.load_menu_prid();
        sl.vyznac_riadok(Riadok("load_menu", meno));
        sl.load_lists(false);
        Host.Frame();
    }

    protected static vlastnosti_obj[] Objekty()
    {
        // Passing true includes inactive objects. The hero counts too, which is why a new level
        // leaves exactly one.
        return GameObject.Find("editacia").GetComponentsInChildren<vlastnosti_obj>(true);
    }

    protected static GameObject Objekt(int id)
    {
        // Single throws when no object, or more than one, has that id, so a missing or duplicated
        // id fails the test here.
        return Objekty().Single(v => v.vars.id == id).gameObject;
    }

    protected static void Vyber(GameObject o)
    {
        // A click is a down message followed by an up message on the same object; the frame lets
        // the selection take effect before the caller checks it.
        Host.Mouse(o, "OnMouseDown");
        Host.Mouse(o, "OnMouseUp");
        Host.Frame();
    }
}

/// <summary>The level editor's files: save, load, delete, new level, background and the file lists.</summary>
public class EditorTests : EditorTestBase
{
    public EditorTests()
    {
        Host.Reset();
        Scenes.RegisterAll();
    }

    static string Info
    {
        // The message label of the info panel, where save, load and delete report their results.
        get { return GameObject.Find("info_load/textik").GetComponent<TextMeshProUGUI>().text; }
    }

    /// <summary>The save menu: type the name, press Save.</summary>
    void Uloz(string meno)
    {
        // The name is set on the input field directly rather than typed, then Save is pressed.
        GameObject.Find("save_menu/level_name_inputfield").GetComponent<InputField>().text = meno;
        sl.save_lists(false);
        Host.Frame();
    }

    /// <summary>The text of one saved item, from its "name" line to the next item's.</summary>
    static string Polozka(string json, string meno)
    {
        // The pattern includes the closing quote, so "joint01" cannot match a longer name that
        // begins with it. The slice ends at the next "name" key after the match, or at the end of
        // the text for the last item. For example, in "...\"name\": \"hero\", ... \"name\":
        // \"object01\"..." it returns everything from hero's key up to object01's.
        int i = json.IndexOf("\"name\": \"" + meno + "\"");
        int k = json.IndexOf("\"name\":", i + 1);
        return k < 0 ? json.Substring(i) : json.Substring(i, k - i);
    }

    [Fact]
    public void Save_writes_the_header_and_the_items_with_each_types_keys_stripped()
    {
        Otvor();
        Nacitaj("example 1");
        Uloz("my level");

        Assert.Equal("game saved as \nmy level", Info);
        string[] riadky = File.ReadAllLines(cesta + "my level.json");
        // Three comment lines (rating, played, author) come before the JSON, so Skip(3) leaves
        // text that starts at "{" and can be parsed.
        Assert.Equal(new[] { "//rating:0", "//played:0", "//author:player", "{", "    \"Items\": [" }, riadky.Take(5));
        string json = string.Join("\n", riadky.Skip(3));
        Assert.Equal(8, JsonHelper.FromJson<vars>(json).Length);
        string hero = Polozka(json, "hero"), obj = Polozka(json, "object02"), j1 = Polozka(json, "joint01"), j2 = Polozka(json, "joint02");
        foreach (string k in new[] { "background", "description" }) Assert.Contains("\"" + k + "\"", hero);
        // Each type is saved with only its own keys: the hero carries background and description
        // but nothing that belongs to objects or joints.
        foreach (string k in new[] { "color", "staticc", "motor_speed", "text", "connected_body_id", "timer" }) Assert.DoesNotContain("\"" + k + "\"", hero);
        foreach (string k in new[] { "color", "collide", "density", "group_number" }) Assert.Contains("\"" + k + "\"", obj);
        foreach (string k in new[] { "use_motor", "limit_range", "connected_body_id", "text", "timer", "background" }) Assert.DoesNotContain("\"" + k + "\"", obj);
        foreach (string k in new[] { "connected_body_id", "motor_torque", "timer" }) Assert.Contains("\"" + k + "\"", j1);
        foreach (string k in new[] { "color", "limit_range", "motor2_speed", "description" }) Assert.DoesNotContain("\"" + k + "\"", j1);
        // The two joints keep different key sets (joint01 has motor_torque, joint02 has
        // limit_range and motor2_speed), so each joint kind is stripped on its own.
        foreach (string k in new[] { "limit_range", "motor2_speed" }) Assert.Contains("\"" + k + "\"", j2);
        foreach (string k in new[] { "color", "use_motor", "motor_torque" }) Assert.DoesNotContain("\"" + k + "\"", j2);
        // A save also writes the autosave file.
        Assert.True(File.Exists(cesta + "last_stand_here.json"));

        // Saving over the player's file keeps its own header.
        riadky[0] = "//rating:4";
        riadky[1] = "//played:7";
        File.WriteAllLines(cesta + "my level.json", riadky);
        Uloz("my level");
        // Only the first two header lines were edited; after saving again they still read 4 and 7,
        // so the existing header is carried over rather than rewritten.
        Assert.Equal(new[] { "//rating:4", "//played:7", "//author:player" }, File.ReadAllLines(cesta + "my level.json").Take(3));
    }

    [Fact]
    public void Save_first_attaches_a_pending_joint_to_the_body_it_was_dropped_on()
    {
        Otvor();
        Nacitaj("example 1");
        GameObject joint = Objekt(4);
        // With connected_body_id reset to 0 and the joint moved to (8.2, -0.8, 0), the body can
        // only come from where the joint lies; the asserts show the save resolves it to object 7
        // and writes id 7.
        joint.GetComponent<vlastnosti_obj>().vars.connected_body_id = 0;
        joint.transform.position = new Vector3(8.2f, -0.8f, 0);
        Uloz("my level");

        Assert.Same(Objekt(7).GetComponent<Rigidbody>(), joint.GetComponent<vlastnosti_obj>().connected_body);
        Assert.Contains("\"connected_body_id\": 7", Polozka(File.ReadAllText(cesta + "my level.json"), "joint01"));
    }

    [Fact]
    public void Load_rebuilds_the_objects_with_their_ids_joint_bodies_groups_and_background()
    {
        Otvor();
        Nacitaj("example 1");

        Assert.Equal(8, Objekty().Length);
        GameObject doska = Objekt(3);
        Assert.Equal("object01", doska.name);
        // Vector3 == allows a difference of up to 1e-5, so the float scale read back from the file
        // compares equal.
        Assert.Equal(new Vector3(4, 0.3f, 1), doska.transform.localScale);
        Assert.Equal(0.9f, doska.GetComponent<SpriteRenderer>().color.r, 3);
        // Joint 4's body is object 3's Rigidbody, so the stored connected_body_id is turned back
        // into a reference.
        Assert.Same(doska.GetComponent<Rigidbody>(), Objekt(4).GetComponent<vlastnosti_obj>().connected_body);
        group_skript g = Objekt(5).GetComponent<group_skript>();
        Assert.Equal(1, g.poradove_cislo);
        // Objects 5 and 6 form group 1 in that order, and object 7 remains ungrouped.
        Assert.Equal(new[] { Objekt(5), Objekt(6) }, g.objekty);
        Assert.Null(Objekt(7).GetComponent<group_skript>());
        drag_camera_skript drag = Camera.main.GetComponent<drag_camera_skript>();
        // After the load, the camera script's counters read id 9 and group number 2.
        Assert.Equal(9, drag.id);
        Assert.Equal(2, drag.poradove_cislo_group);
        Assert.Equal(new Vector3(-6, 0, 0), GameObject.Find("editacia/hero").transform.position);

        Nacitaj("example 2");
        // A second load replaces the level rather than adding to it: there are still 8 objects.
        Assert.Equal(8, Objekty().Length);
        Transform pozadie = GameObject.Find("Canvas_pozadie").transform;
        Assert.True(pozadie.Find("pozadie02").gameObject.activeSelf);
        Assert.False(pozadie.Find("pozadie01").gameObject.activeSelf);
    }

    [Fact]
    public void Delete_removes_a_level_and_refuses_the_examples()
    {
        Otvor();
        Uloz("my level");
        sl.load_menu_prid();
        sl.vyznac_riadok(Riadok("load_menu", "my level"));
        sl.delete_file();

        Assert.False(File.Exists(cesta + "my level.json"));
        Assert.Equal("file deleted", Info);
        // The row is removed only after some time has passed, hence the half second before
        // checking.
        Host.Run(0.5f);
        Assert.Null(Riadok("load_menu", "my level"));

        // The selection moves to a bundled example, which is refused with a message and stays on
        // disk.
        sl.vyznac_riadok(Riadok("load_menu", "example 1"));
        sl.delete_file();
        Assert.Equal("this file can not \nbe deleted!", Info);
        Assert.True(File.Exists(cesta + "example 1.json"));
    }

    [Fact]
    public void New_level_clears_all_but_the_hero()
    {
        Otvor();
        Nacitaj("example 1");
        // Something is selected first, so that the null check below shows a new level clears the
        // selection.
        Vyber(Objekt(3));
        sl.otazka_new_level_prid();
        sl.new_level();
        Host.Frame();

        Assert.Equal("hero", Assert.Single(Objekty()).name);
        // The hero goes back to (-4, 0, 0), not to the (-6, 0, 0) it had in example 1.
        Assert.Equal(new Vector3(-4, 0, 0), GameObject.Find("editacia/hero").transform.position);
        Assert.False(GameObject.Find("new_btn").transform.Find("otazka_new_level").gameObject.activeSelf);
        Assert.Null(drag_camera_skript.selected);
    }

    [Fact]
    public void Save_refuses_empty_and_reserved_names()
    {
        Otvor();
        // A name with a leading space is refused with "type the name!".
        Uloz(" level");
        Assert.Equal("type the name!", Info);
        Uloz("example 1");
        Assert.Equal("this file can not \nbe overwritten!", Info);
        // Neither refused save creates a file: the folder still holds only the two examples, and
        // example 1 still matches its bundled resource.
        Assert.Equal(new[] { "example 1.json", "example 2.json" }, Directory.GetFiles(cesta).Select(Path.GetFileName).OrderBy(f => f));
        Assert.Equal(Resources.Load<TextAsset>("example 1").text, File.ReadAllText(cesta + "example 1.json"));
    }

    [Fact]
    public void A_file_that_does_not_parse_gives_invalid_file_and_no_selection_loads_nothing()
    {
        Otvor();
        // A header line followed by text that is not JSON.
        File.WriteAllText(cesta + "bad.json", "//author:x\nnot a level");
        Nacitaj("bad");
        Assert.Equal("invalid file", Info);

        // Clearing the selection and then pressing Load reports "no file selected" instead of
        // loading anything.
        sl.odznac_riadok();
        Host.Run(0.1f);
        sl.load_lists(false);
        Assert.Equal("no file selected", Info);
    }

    [Fact]
    public void The_lists_show_each_files_header_and_never_the_autosave()
    {
        Otvor();
        // Opening the save menu reads the examples' headers; a new level is still the player's.
        sl.save_menu_prid();
        Uloz("my level");
        sl.load_menu_prid();

        GameObject r = Riadok("load_menu", "example 2");
        Assert.Equal("game", r.transform.Find("author/txt").GetComponent<Text>().text);
        // Bundled levels show their own header values (author "game", rating 5), while a player's
        // level shows "player" and rating 0.
        Assert.Equal("5", r.transform.Find("rating/txt").GetComponent<Text>().text);
        Assert.Equal("0", r.transform.Find("play_count/txt").GetComponent<Text>().text);
        Assert.Equal("player", Riadok("load_menu", "my level").transform.Find("author/txt").GetComponent<Text>().text);
        Assert.Equal("0", Riadok("load_menu", "my level").transform.Find("rating/txt").GetComponent<Text>().text);
        // The autosave is left out of both the load list and the save list.
        Assert.Null(Riadok("load_menu", "last_stand_here"));
        sl.load_menu_odid();
        sl.save_menu_prid();
        Assert.NotNull(Riadok("save_menu", "my level"));
        Assert.Null(Riadok("save_menu", "last_stand_here"));
    }

    [Fact]
    public void A_restart_restores_the_autosave_and_copies_missing_examples_back_keeping_edited_ones()
    {
        Otvor();
        Nacitaj("example 1");
        Uloz("my level");
        // One example is deleted and the other overwritten; the second Otvor below stands in for a
        // restart.
        File.Delete(cesta + "example 1.json");
        File.WriteAllText(cesta + "example 2.json", "edited");

        Otvor();
        // The 8 objects come back from the autosave written by the save above.
        Assert.Equal(8, Objekty().Length);
        Assert.Equal(Resources.Load<TextAsset>("example 1").text, File.ReadAllText(cesta + "example 1.json"));
        // Only a missing example is copied back from Resources; one that was edited keeps its
        // text.
        Assert.Equal("edited", File.ReadAllText(cesta + "example 2.json"));
    }
}

/// <summary>The editor's handles: selection, the scale and rotation handles, their size on screen.</summary>
public class EditorHandleTests : EditorTestBase
{
    public EditorHandleTests()
    {
        Host.Reset();
        Scenes.RegisterAll();
    }

    /// <summary>Presses a handle at one world point, drags it to another and lets go.</summary>
    static void Tahaj(GameObject handle, Vector3 od, Vector3 kam)
    {
        // The mouse is moved to the start point before the press, so the handle reads its drag
        // origin from there, and to the end point before the drag message.
        Host.MouseMove(Camera.main.WorldToScreenPoint(od));
        Host.Mouse(handle, "OnMouseDown");
        Host.MouseMove(Camera.main.WorldToScreenPoint(kam));
        Host.Mouse(handle, "OnMouseDrag");
        Host.Mouse(handle, "OnMouseUp");
        Host.Frame();
    }

    [Fact]
    public void A_click_selects_an_object_the_scale_handle_scales_it_by_the_drag_ratio_and_one_under_menu_does_nothing()
    {
        Otvor();
        Nacitaj("example 1");
        GameObject doska = Objekt(3);
        Vyber(doska);

        Assert.Same(doska, drag_camera_skript.selected);
        // Selection moves the object under "obdlznik2" and shows the selection rectangle; it is
        // moved back under "editacia" once the scale drag ends.
        Assert.Equal("obdlznik2", doska.transform.parent.name);
        Assert.True(Camera.main.GetComponent<drag_camera_skript>().obdlznik.activeSelf);

        // A handle under "menu" scales nothing and leaves camera dragging on.
        Transform ikony = Scenes.Node("ikony", GameObject.Find("menu").transform, 30, 0).transform;
        // Builds a copy of the handle path ikony/ikona_move/ikona_right with a
        // scale_object_skript, but placed under "menu".
        GameObject v_menu = Scenes.Node("ikona_right", Scenes.Node("ikona_move", ikony, 30, 0).transform, 30, 0);
        v_menu.AddComponent<scale_object_skript>();
        Host.Frame();
        Transform obdlznik = Camera.main.GetComponent<drag_camera_skript>().obdlznik.transform;
        Vector3 mierka = obdlznik.localScale;
        // Dragging it to twice its position changes nothing: camera dragging stays on, the
        // rectangle keeps its scale and nothing throws.
        Tahaj(v_menu, v_menu.transform.position, v_menu.transform.position * 2);
        Assert.True(Camera.main.GetComponent<drag_camera_skript>().enabled);
        Assert.Equal(mierka, obdlznik.localScale);
        Assert.Empty(Host.Exceptions);

        GameObject handle = GameObject.Find("ikony/ikona_move/ikona_right");
        Vector3 stred = doska.transform.position, roh = handle.transform.position;
        Assert.True((roh - new Vector3(5, 0.65f, 0)).magnitude < 1e-4f);
        // The handle is dragged from the corner to 1.5 times its distance from the centre, so both
        // axes scale by 1.5: 4 becomes 6 and 0.3 becomes 0.45, and the centre stays where it was.
        Tahaj(handle, roh, stred + (roh - stred) * 1.5f);

        Assert.Equal(6, doska.transform.localScale.x, 3);
        Assert.Equal(0.45f, doska.transform.localScale.y, 3);
        Assert.True((stred - doska.transform.position).magnitude < 1e-4f);
        Assert.Equal("editacia", doska.transform.parent.name);
        Assert.Null(drag_camera_skript.selected);
    }

    [Fact]
    public void Scaling_stops_at_001_keeps_the_ratio_where_set_and_the_handles_keep_their_screen_size()
    {
        Otvor();
        Nacitaj("example 1");
        GameObject doska = Objekt(3), gula = Objekt(5);
        Vyber(doska);
        GameObject handle = GameObject.Find("ikony/ikona_move/ikona_right");
        Vector3 roh = handle.transform.position;
        // Dragging to 0.0001 of the corner's distance would shrink the plank to 0.0004 by 0.00003;
        // both axes stop at 0.01 instead.
        Tahaj(handle, roh, doska.transform.position + (roh - doska.transform.position) * 0.0001f);
        Assert.Equal(0.01f, doska.transform.localScale.x, 4);
        Assert.Equal(0.01f, doska.transform.localScale.y, 4);

        // The ball keeps its ratio: the larger factor wins on both axes.
        Vyber(gula);
        roh = handle.transform.position;
        Vector3 d = roh - gula.transform.position;
        // The drag asks for 2 on x and 1.5 on y; the ball ends at 2 on both axes.
        Tahaj(handle, roh, gula.transform.position + new Vector3(d.x * 2, d.y * 1.5f, 0));
        Assert.Equal(2, gula.transform.localScale.x, 3);
        Assert.Equal(2, gula.transform.localScale.y, 3);

        // The wheel zooms out to twice the size, never to 0, and not while dragging is barred.
        Vyber(gula);
        Transform ikona = GameObject.Find("ikony/ikona_move").transform;
        float velkost = ikona.localScale.x, size = Camera.main.orthographicSize;
        // A wheel step of minus the current size doubles orthographicSize, and the handle icon
        // doubles with it so it keeps its size on screen.
        Host.Scroll(new Vector2(0, -size));
        Host.Frame();
        Assert.Equal(size * 2, Camera.main.orthographicSize);
        Assert.Equal(velkost * 2, ikona.localScale.x, 3);
        // This step would bring the size down from 2·size to 0; the later check shows the size is
        // still 2·size, so that step is refused.
        Host.Scroll(new Vector2(0, size * 2));
        Host.Frame();
        Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = true;
        // While zakaz_drag is set, the wheel changes nothing.
        Host.Scroll(new Vector2(0, 1));
        Host.Frame();
        Assert.Equal(size * 2, Camera.main.orthographicSize);
        Camera.main.GetComponent<drag_camera_skript>().zakaz_drag = false;

        // The rotation handle turns the selection by the angle the mouse sweeps about its centre.
        GameObject rotate = GameObject.Find("ikony/ikona_rotate");
        rotate_object_skript r = rotate.GetComponent<rotate_object_skript>();
        Vector3 s = gula.transform.position;
        // The press is one unit above the centre and the drag ends one unit to the left, a 90°
        // counter-clockwise sweep, which becomes a z angle of 90.
        Host.MouseMove(Camera.main.WorldToScreenPoint(s + Vector3.up));
        Host.Mouse(rotate, "OnMouseDown");
        Assert.True(r.rotacia_stlacena);
        Host.MouseMove(Camera.main.WorldToScreenPoint(s - Vector3.right));
        Host.Mouse(rotate, "OnMouseDrag");
        Host.Mouse(rotate, "OnMouseUp");
        Assert.False(r.rotacia_stlacena);
        Assert.Equal(90, gula.transform.eulerAngles.z, 2);
    }
}

/// <summary>Test play of the edited level, in the level scene's HUD.</summary>
public class TestPlayTests : EditorTestBase
{
    /// <summary>
    /// Scene names in the order they are entered; Testuj subscribes only after the editor has
    /// loaded, so the editor's own load is not recorded.
    /// </summary>
    List<string> sceny = new List<string>();

    public TestPlayTests()
    {
        Host.Reset();
        Scenes.RegisterAll();
        // A new process: no level saved yet. The player's progress: level 1, last opened from the menu.
        save_load.vars = null;
        _menu.levelka = _menu.hrana_levelka = 1;
        _menu.whole_stage_level = 0;
    }

    /// <summary>Example 1 with a finish placed at x 4, played with the Test button; a name given is first picked in the save menu.</summary>
    void Testuj(string meno = null)
    {
        Otvor();
        Nacitaj("example 1");
        // A copy of the menu's finish is placed at x 4 inside "editacia", so it is saved with the
        // level as "ciel".
        GameObject ciel = Object.Instantiate(GameObject.Find("menu/ciel_menu"), GameObject.Find("editacia").transform);
        ciel.name = "ciel";
        ciel.transform.position = new Vector3(4, 0, 0);
        Host.SceneChanged += s => sceny.Add(s);
        Host.Run(2.5f);
        if (meno != null)
        {
            sl.save_menu_prid();
            // Selecting a row in the save menu puts that name into the save name field.
            sl.vyznac_riadok_save(Riadok("save_menu", meno));
            sl.save_menu_odid();
        }
        sl.test_click();
        // Waits at most 15 seconds of simulated time for the level scene to create "panko".
        Assert.True(Host.RunUntil(() => GameObject.Find("panko") != null, 15));
    }

    [Fact]
    public void Test_click_autosaves_and_test_level_builds_the_level_after_the_loading_scene()
    {
        // A bundled example's name in the name field does not stop the autosave: the finish added after loading is there.
        Testuj("example 1");
        // The loading scene always comes between the editor and the level.
        Assert.Equal(new[] { "_scene_medzi", "test_level" }, sceny);
        Assert.True(File.Exists(cesta + "last_stand_here.json"));
        Assert.NotNull(GameObject.Find("editacia/ciel"));
        // The player starts where the hero stood in example 1.
        Assert.Equal(new Vector3(-6, 0, 0), GameObject.Find("panko").transform.position);
        Transform editacia = GameObject.Find("editacia").transform;
        // Example 1's joints are rebuilt as a hinge with motor force 20000, target velocity 30 and
        // a 3 s radial timer, a configurable joint whose body has a 2 s linear timer, and two
        // fixed joints; no mys_detektor is left in play.
        HingeJoint hj = Assert.Single(editacia.GetComponentsInChildren<HingeJoint>());
        Assert.True(hj.useMotor);
        Assert.Equal(20000, hj.motor.force);
        Assert.Equal(30, hj.motor.targetVelocity);
        Assert.Equal(3, hj.GetComponent<timer_radial_skript>().perioda);
        ConfigurableJoint cj = Assert.Single(editacia.GetComponentsInChildren<ConfigurableJoint>());
        Assert.Equal(2, cj.connectedBody.GetComponent<timer_linear_skript>().perioda);
        Assert.Equal(2, editacia.GetComponentsInChildren<FixedJoint>().Length);
        Assert.Empty(editacia.GetComponentsInChildren<mys_detektor>(true));
    }

    [Fact]
    public void The_finish_brings_the_results_and_their_buttons_and_saves_nothing()
    {
        Testuj();
        // Touching the finish with the torso ends the level.
        Host.Trigger(GameObject.Find("panko/ragdoll_panko/torso"), GameObject.Find("editacia/ciel"));
        Host.Run(4);
        Assert.True(_game.well_done_vybehlo);
        Assert.Equal(Vector3.one, GameObject.Find("Canvas/well_done/buttons").transform.localScale);
        Assert.False(PlayerPrefs.HasKey("levelka"));
        // No progress is written to PlayerPrefs in test play.
        Assert.False(PlayerPrefs.HasKey("pole_score"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Death_brings_the_fail_panel_and_the_editor_button_goes_back_to_the_editor()
    {
        Testuj();
        Host.Run(2);
        // A force of 100000 on the head's joint kills the player within three frames.
        Host.SetJointForce(GameObject.Find("panko/ragdoll_panko/head").GetComponent<HingeJoint>(), Vector3.up * 100000);
        Host.Frames(3);
        Assert.True(_game.failed_vybehlo);
        Host.Run(1);
        // After a second the fail panel has slid to x 0.
        Assert.Equal(0, GameObject.Find("Canvas/failed").GetComponent<RectTransform>().anchoredPosition.x);

        sceny.Clear();
        Camera.main.GetComponent<_game>().editor_btn_click();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "level_editor", 10));
        // Going back to the editor also passes through the loading scene.
        Assert.Equal(new[] { "_scene_medzi", "level_editor" }, sceny);
    }
}
