/*
 * LevelTestBase starts every test from a fresh host with all example scenes registered and the
 * menu loaded. It wraps the way the menu opens a level: static _menu fields pick the level and the
 * stage part, and the loading scene "_scene_medzi" leads on to "level001". Its helpers read the
 * active scene, the camera's _game, UI under the Canvas and ragdoll parts. They also fake
 * finishing, taking the star and dying, through triggers and a joint force. The test classes check
 * playing, winning, failing, star sensors, the camera and boot through those helpers and the
 * statics on _menu, _game and well_done_skript.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A new game on the example's scenes: _menu reads the (empty) saved progress, as at a first start.</summary>
public abstract class LevelTestBase
{
    protected LevelTestBase()
    {
        Host.Reset();
        Scenes.RegisterAll();
        // Loading "_menu" first makes it read the saved progress, which is empty after a plain
        // Reset.
        Host.LoadScene("_menu");
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static _game Game
    {
        // _game sits on the main camera. Every level load makes a new one, which the restart
        // checks tell apart with Assert.NotSame.
        get { return Camera.main.GetComponent<_game>(); }
    }

    /// <summary>Opens level n (stage k holds 7k-6 to 7k) as the menu does, through the loading screen.</summary>
    protected static void Play(int level, int wholeStagePart = 0)
    {
        // Every level runs in the one scene level001, and these statics tell it which level and
        // stage part to run; single levels pass part 0.
        _menu.hrana_levelka = level;
        _menu.whole_stage_level = wholeStagePart;
        _menu.scena_po_medziscene = "level001";
        // The loading screen hands over within 5 s or the test fails. Two more frames then let the
        // level come up.
        Host.LoadScene("_scene_medzi");
        Assert.True(Host.RunUntil(() => Scene == "level001", 5));
        Host.Frames(2);
    }

    /// <summary>An object under the Canvas, active or not.</summary>
    protected static Transform Ui(string path)
    {
        // Transform.Find, unlike GameObject.Find, also finds inactive children, which the hidden
        // panels need.
        return GameObject.Find("Canvas").transform.Find(path);
    }

    protected static string Text(string path)
    {
        return Ui(path).GetComponent<TextMeshProUGUI>().text;
    }

    protected static GameObject Part(string name)
    {
        return GameObject.Find("panko/ragdoll_panko/" + name);
    }

    /// <summary>The hero's torso enters the finish.</summary>
    protected static void Finish()
    {
        // The frame that follows lets the results and the saved values be read.
        Host.Trigger(Part("torso"), GameObject.Find("ciel"));
        Host.Frame();
    }

    protected static void TakeStar()
    {
        Host.Trigger(Part("front_hand"), GameObject.Find("star01"));
    }

    /// <summary>The head torn off, after the 2 s while the ragdoll settles.</summary>
    protected static void Kill()
    {
        // An upward force of 100000 on the neck joint tears the head off, and three frames let the
        // death register.
        Host.Run(1.5f);
        Host.SetJointForce(Part("head").GetComponent<HingeJoint>(), Vector3.up * 100000);
        Host.Frames(3);
    }
}

/// <summary>Playing a level: label, timer, pause, restart, next sub-level, back to the menu, exit.</summary>
public class PlayLevelTests : LevelTestBase
{
    [Fact]
    public void A_level_counts_wall_time_pauses_restarts_and_moves_to_the_next_sub_level()
    {
        // Level 1 runs at timeScale 1.8, yet after 3 s the timer reads 3, so it counts wall time
        // rather than scaled time.
        Play(1);
        Assert.Equal("level 1-1", Text("level_txt"));
        Assert.Equal(1.8f, Time.timeScale);
        Host.Run(3);
        Assert.Equal("time: 3", Text("time_txt"));

        // P sets timeScale to 0, the timer stays at 3 for 2 s, and a second P brings back 1.8.
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Host.Run(2);
        Assert.Equal("time: 3", Text("time_txt"));
        Host.Press(KeyCode.P);
        Host.Frame();
        Assert.Equal(1.8f, Time.timeScale);

        _game first = Game;
        // R loads a fresh level: a new _game and the timer back at 0.
        Host.Press(KeyCode.R);
        Host.Frames(3);
        Assert.NotSame(first, Game);
        Assert.Equal("time: 0", Text("time_txt"));

        // Continue moves to sub-level 2, and the label changes to "level 1-2".
        Game.continue_btn_click();
        Host.Frames(3);
        Assert.Equal(2, _menu.hrana_levelka);
        Assert.Equal(2, vytvor_panka_skript.ppp);
        Assert.Equal("level 1-2", Text("level_txt"));

        // After sub-level 6 play goes back to the menu through the loading screen.
        _menu.hrana_levelka = 6;
        // From sub-level 6, continue goes to the loading screen and from there to the menu.
        Game.continue_btn_click();
        Assert.True(Host.RunUntil(() => Scene == "_scene_medzi", 2));
        Assert.True(Host.RunUntil(() => Scene == "_menu", 5));

        // The exit button ends the game.
        Play(1);
        // Host.QuitAsked reports the application quit that exituj_game asks for.
        Assert.False(Host.QuitAsked);
        Game.exituj_game();
        Assert.True(Host.QuitAsked);
    }
}

/// <summary>Winning a level: results, stars, score, progress saved and read back.</summary>
public class WinLevelTests : LevelTestBase
{
    [Fact]
    public void The_finish_with_two_challenges_met_saves_stars_score_and_the_next_level()
    {
        Play(1);
        Host.Press(KeyCode.I);
        Host.Frame();
        Assert.Equal(0, Ui("info_menu").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Contains("get the star", Text("info_menu/ulohy2_txt"));
        Host.Press(KeyCode.I);
        Host.Run(2);

        TakeStar();
        Finish();
        // The time bonus is 30 minus the seconds taken. For example, 24 s leaves 6, and the saved
        // score is then 100 + 6 × 100 = 700.
        int bonus = 30 - _game.cas_hry;
        Assert.Equal("WELL DONE!", Text("well_done/napis_txt"));
        // With the star taken and the finish reached, stars "110" are saved and level 2 is
        // unlocked.
        Assert.Equal("110", _menu.pole_hviezdy[0]);
        Assert.Equal(100 + bonus * 100, _menu.pole_score[0]);
        Assert.Equal(2, _menu.levelka);
        // After 4 s the shown score counts the bonus twice (100 + bonus × 200), and the buttons
        // are at full scale.
        Host.Run(4);
        Assert.Equal("score: " + (100 + bonus * 200), Text("well_done/score_txt"));
        Assert.Equal(Vector3.one, Ui("well_done/buttons").localScale);

        // A new start reads the progress back.
        _menu.levelka = 1;
        _menu.pole_score[0] = 0;
        _menu.pole_hviezdy[0] = "000";
        Host.Reset(keepData: true);
        Scenes.RegisterAll();
        Host.LoadScene("_menu");
        Assert.Equal(2, _menu.levelka);
        Assert.Equal(2, PlayerPrefs.GetInt("levelka"));
        Assert.Equal("110", _menu.pole_hviezdy[0]);
        Assert.Equal(100 + bonus * 100, _menu.pole_score[0]);
    }

    [Fact]
    public void A_full_stage_runs_its_parts_in_turn_gives_a_gem_a_part_and_is_judged_at_part_six()
    {
        // Gems left from an earlier run count for nothing, even when part 1 is lost.
        _menu.pocet_gems = 6;
        Play(7, 1);
        // Part 1 lost: Space moves on to part 2 rather than restarting, and finishing that part
        // shows 1/6 gems, not 7.
        Kill();
        Host.Press(KeyCode.Space);
        Host.Frames(3);
        Assert.Equal(2, _menu.whole_stage_level);
        Finish();
        Assert.Equal("<sprite=4>1/6", Text("well_done/gems_txt"));

        // Part 1 won shows "FULL STAGE 1", sets the gem count to 1 and saves it as the first field
        // of pole_gems.
        Play(7, 1);
        Assert.Equal("FULL STAGE 1", Text("level_txt"));
        Finish();
        Assert.Equal(1, _menu.pocet_gems);
        Assert.Equal("<sprite=4>1/6", Text("well_done/gems_txt"));
        Assert.Equal("1", PlayerPrefs.GetString("pole_gems").Split(',')[0]);
        // Continue goes on to part 2, and vytvor_panka_skript.ppp follows it.
        Game.continue_btn_click();
        Host.Frames(3);
        Assert.Equal(2, _menu.whole_stage_level);
        Assert.Equal(2, vytvor_panka_skript.ppp);
        // A restart starts the stage over from part one.
        Game.restart_btn_click();
        Host.Frames(3);
        Assert.Equal(1, _menu.whole_stage_level);
        Assert.True(_menu.is_whole_stage());

        // With 2 gems going in, finishing part 6 fails the stage.
        _menu.pocet_gems = 2;
        Play(7, 6);
        Finish();
        Assert.Equal("<size=70%>STAGE FAILED", Text("well_done/napis_txt"));

        // With 3 gems it completes the stage and unlocks a new hero. Continue then unlocks level 8
        // and saves it.
        _menu.levelka = 7;
        _menu.pocet_gems = 3;
        Play(7, 6);
        Finish();
        Assert.Equal("<size=70%>STAGE COMPLETED", Text("well_done/napis_txt"));
        Assert.True(well_done_skript.novy_hero_odomknuty);
        Game.continue_btn_click();
        Assert.Equal(8, _menu.levelka);
        Assert.Equal(8, PlayerPrefs.GetInt("levelka"));
    }

    [Fact]
    public void New_record_only_on_a_better_replay()
    {
        // Level 2 is already unlocked and the record is 99999: no "NEW RECORD", and neither the
        // score nor levelka changes.
        _menu.levelka = 2;
        _menu.pole_score[0] = 99999;
        Play(1);
        Finish();
        Host.Run(4);
        Assert.DoesNotContain("NEW RECORD", Text("well_done/score_txt"));
        Assert.Equal(99999, _menu.pole_score[0]);
        Assert.Equal(2, _menu.levelka);

        // A record of 500 is beaten, so the text ends "NEW RECORD!" and the new score is saved.
        _menu.pole_score[0] = 500;
        Play(1);
        Finish();
        Host.Run(4);
        Assert.EndsWith("NEW RECORD!", Text("well_done/score_txt"));
        Assert.Equal(100 + (30 - _game.cas_hry) * 100, _menu.pole_score[0]);
    }

    [Fact]
    public void Progress_stops_at_level_70()
    {
        // Finishing level 70 does not raise levelka past 70, in memory or in PlayerPrefs.
        _menu.levelka = 70;
        Play(70);
        Finish();
        Assert.Equal(70, _menu.levelka);
        Assert.Equal(70, PlayerPrefs.GetInt("levelka"));
    }

    [Fact]
    public void A_level_ends_once_second_win_win_after_fail_and_fail_after_win_are_ignored()
    {
        // A second zavolaj_well_done and a second finish do not unlock level 3, and a failed_prid
        // after the win leaves failed_vybehlo false.
        Play(1);
        Finish();
        Game.zavolaj_well_done();
        Finish();
        Assert.Equal(2, _menu.levelka);
        Game.failed_prid();
        Assert.False(_game.failed_vybehlo);

        // After a death on level 2, a finish neither sets well_done_vybehlo nor shows the panel.
        Play(2);
        Kill();
        Assert.True(_game.failed_vybehlo);
        Finish();
        Assert.False(_game.well_done_vybehlo);
        Assert.False(Ui("well_done").gameObject.activeSelf);
    }
}

/// <summary>Failing a level: the hero's death.</summary>
public class FailLevelTests : LevelTestBase
{
    [Fact]
    public void The_heros_death_shows_the_fail_panel_stops_the_timer_and_space_restarts()
    {
        // After the death the fail panel is at x 0 without continue_btn2, and the timer is hidden
        // and frozen for 2 s.
        Play(1);
        Kill();
        Assert.True(_game.failed_vybehlo);
        int time = _game.cas_hry;
        Host.Run(2);
        Assert.Equal(time, _game.cas_hry);
        Assert.False(Ui("time_txt").gameObject.activeSelf);
        Assert.Equal(0, Ui("failed").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.False(Ui("failed/buttons/continue_btn2").gameObject.activeSelf);

        // Space loads a fresh level 1 with the fail flag cleared.
        _game failed = Game;
        Host.Press(KeyCode.Space);
        Host.Frames(3);
        Assert.NotSame(failed, Game);
        Assert.False(_game.failed_vybehlo);
        Assert.Equal(1, _menu.hrana_levelka);
    }
}

/// <summary>The sensors the star challenges read.</summary>
public class StarSensorTests : LevelTestBase
{
    [Fact]
    public void A_touched_rock_a_run_under_and_a_taken_star_set_the_flags()
    {
        // A foot touching "kamen" sets doslo_ku_dotyku from 0 to 1.
        Play(1);
        Assert.Equal(0, predmet_dotknuty_skript.doslo_ku_dotyku);
        Host.Collide(Part("front_foot_r"), GameObject.Find("kamen"));
        Assert.Equal(1, predmet_dotknuty_skript.doslo_ku_dotyku);

        Transform torso = Part("torso").transform;
        GameObject zone = GameObject.Find("prebehavac");
        // The torso enters the zone, moves to x 9 and exits, then enters again, moves to x 7 and
        // exits; after these two passes the flag is set.
        foreach (float x in new[] { 9f, 7f })
        {
            Host.Trigger(torso.gameObject, zone);
            torso.position = new Vector3(x, 3, 0);
            Host.Trigger(torso.gameObject, zone, "Exit");
        }
        Assert.True(prebehavac_skript.prebehnutie_vykonane);

        // The star raises pocet_hviezd to 1. 5 s later the first HUD star image is on and the
        // second is off.
        TakeStar();
        Assert.Equal(1, well_done_skript.pocet_hviezd);
        Host.Run(5);
        Assert.True(Ui("hviezdicky/h1").GetComponent<Image>().enabled);
        Assert.False(Ui("hviezdicky/h2").GetComponent<Image>().enabled);
    }
}

/// <summary>The camera follows the head within the level's borders and shakes.</summary>
public class CameraTests : LevelTestBase
{
    [Fact]
    public void The_camera_follows_the_head_stops_at_the_border_and_shakes()
    {
        Play(1);
        Camera cam = Camera.main;
        Transform panko = GameObject.Find("panko").transform;
        // With the hero moved to x 5, after 2 s the camera is at x 5 to one decimal.
        panko.position = new Vector3(5, 0, 0);
        Host.Run(2);
        Assert.Equal(5, cam.transform.position.x, 1);

        panko.position = new Vector3(40, 0, 0);
        Host.Run(3);
        // Far right, the camera stops where its view's right edge meets x 18, and half the view
        // width is orthographicSize × width / height. For example, size 5 on a 16:9 screen gives
        // about 8.9, so the camera stops near 9.1.
        float right = 18 - cam.orthographicSize * Screen.width / Screen.height;
        Assert.Equal(right, cam.transform.position.x, 1);

        float y = cam.transform.position.y;
        // The shake moves the camera's y within two frames, and after 3 s y is back to within two
        // decimals.
        _menu.zemetrasenie(0.4f, 0.12f);
        Host.Frames(2);
        Assert.NotEqual(y, cam.transform.position.y);
        Host.Run(3);
        Assert.Equal(y, cam.transform.position.y, 2);
    }
}

/// <summary>Boot and the loading screen.</summary>
public class BootTests : LevelTestBase
{
    [Fact]
    public void Boot_opens_the_menu_and_the_loading_screen_opens_its_target_at_a_full_bar()
    {
        // "boot" stays up at 0.9 s and has given way to "_menu" by 1.1 s, with Canvas_singleton
        // present and Unity's logger switched off.
        Host.LoadScene("boot");
        Host.Run(0.9f);
        Assert.Equal("boot", Scene);
        Host.Run(0.2f);
        Assert.Equal("_menu", Scene);
        Assert.NotNull(GameObject.Find("Canvas_singleton"));
        Assert.False(Debug.unityLogger.logEnabled);

        _menu.scena_po_medziscene = "level001";
        Host.LoadScene("_scene_medzi");
        Image bar = GameObject.Find("Canvas/bar").GetComponent<Image>();
        float shown = 0;
        int frames = 0;
        // Reads the bar each frame until the scene changes, capped at 600 frames. level001 must
        // open only once the bar is full and after more than 60 frames.
        while (Scene == "_scene_medzi" && frames++ < 600)
        {
            shown = bar.fillAmount;
            Host.Frame();
        }
        Assert.Equal("level001", Scene);
        Assert.True(shown >= 1);
        Assert.True(frames > 60);
    }
}
