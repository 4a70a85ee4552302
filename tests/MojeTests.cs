/*
 * Tests the static helpers of _moje: the level number from the scene name, an inclusive random
 * range, signed inspector angles, an on-screen check against an orthographic camera, and the
 * on-canvas log. The assembly attribute runs every test in this assembly one after another, as the
 * tests share Host, PlayerPrefs and static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The shared helpers of _moje.</summary>
public class MojeTests
{
    public MojeTests()
    {
        Host.Reset();
    }

    [Fact]
    public void Level_number_comes_from_the_scene_name()
    {
        Host.LoadScene("level007");
        Assert.Equal(7, _moje.levelka_podla_sceny());
        Host.LoadScene("_menu");
        Assert.Equal(0, _moje.levelka_podla_sceny());
    }

    [Fact]
    public void Random_range_includes_both_ends()
    {
        bool low = false, high = false;
        for (int i = 0; i < 2000; i++)
        {
            // The range 20 to 80 has 61 values; the chance of missing one end in 2000 draws is
            // (60/61)^2000, about e^-33.
            int v = _moje.random_range(20, 80);
            Assert.InRange(v, 20, 80);
            low |= v == 20;
            high |= v == 80;
        }
        Assert.True(low && high);
    }

    [Fact]
    public void Inspector_angle_of_350_is_minus_10()
    {
        GameObject go = new GameObject("o");
        go.transform.rotation = Quaternion.Euler(0, 0, 350);
        // 350 degrees comes back as 350 - 360 = -10, compared to 3 decimal places.
        Assert.Equal(-10, _moje.uhol_inspector(go).z, 3);
    }

    [Fact]
    public void On_screen_uses_the_orthographic_camera_view()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        Camera c = cam.AddComponent<Camera>();
        c.orthographic = true;
        c.orthographicSize = 5;
        cam.transform.position = new Vector3(10, 0, -10);
        GameObject target = new GameObject("t");
        target.transform.position = new Vector3(14, 4, 0);
        // Orthographic size 5 puts the top edge 5 above the camera: y 4 is inside, y 5 on the edge
        // is outside with margin 0 and inside with margin 0.5.
        Assert.True(_moje.on_screen(target.transform, 0));
        target.transform.position = new Vector3(10, 5, 0);
        Assert.False(_moje.on_screen(target.transform, 0));
        Assert.True(_moje.on_screen(target.transform, 0.5f));
    }

    [Fact]
    public void Log_appends_to_the_canvas_text_and_clears_on_request()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject log = new GameObject("log_txt");
        log.transform.SetParent(canvas.transform);
        Text text = log.AddComponent<Text>();
        text.text = "old";
        _moje.ukaz_log_txt = true;
        _moje.log("a");
        _moje.log("b", false);
        // The earlier old text is gone, each message ends with a newline, and passing true clears
        // the text before writing c.
        Assert.Equal("a\nb\n", text.text);
        _moje.log("c", true);
        Assert.Equal("c\n", text.text);
    }
}
