/*
 * Checks the sound options, button feedback and the visual helper scripts of a level by building
 * small scenes with Scenes inside Host.Build, stepping time with Frame, Frames or Run, and
 * asserting on the resulting component state. Static fields on _menu such as whole_stage_level,
 * hrana_levelka and the decibel offsets are set before the build that depends on them. PlayerPrefs
 * survive Host.Reset(keepData: true), which the sound test uses to model a restart. Assertions
 * read sprites, colors, local positions, scales, sorting orders, mixer parameters, materials and
 * play counts.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>Sound settings, sounds and button feedback.</summary>
public class SoundTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for every test, so this constructor puts the host
    /// back into a clean state before each test runs.
    /// </summary>
    public SoundTests()
    {
        Host.Reset();
    }

    // The audio settings, player_prefs and its two toggles, as a level's options menu holds them.
    static AudioMixer SoundMenu(Sprite on, Sprite off)
    {
        player_prefs pp = null;
        Host.Build(() =>
        {
            pp = Scenes.Options(new GameObject("Canvas").transform);
            // Every prepni_button in the options gets the same pair of sprites, so the tests can
            // tell on from off by reference with Assert.Same.
            foreach (prepni_button b in pp.GetComponentsInChildren<prepni_button>())
            {
                b.myFirstImage = on;
                b.mySecondImage = off;
            }
        });
        // One frame is stepped before the mixer is returned, so the values a test reads are the
        // ones after the options scripts have run once.
        Host.Frame();
        return pp.masterMixer;
    }

    static float Mixer(AudioMixer m, string p)
    {
        // GetFloat returns false for an unknown exposed parameter, and the out value would then be
        // 0; asserting on it makes a misspelled name fail here instead.
        Assert.True(m.GetFloat(p, out float v));
        return v;
    }

    [Fact]
    public void Sound_toggles_start_music_off_and_save_what_they_switch()
    {
        // The expected mixer values below match the saved level plus these offsets: music -80 + -5
        // = -85 and effects 0 + -3 = -3.
        _menu.zmena_decibelov_music = -5;
        _menu.zmena_decibelov_sound_fx = -3;
        Sprite on = new Sprite("on"), off = new Sprite("off");
        AudioMixer mixer = SoundMenu(on, off);
        GameObject music = GameObject.Find("music_toggle"), fx = GameObject.Find("sound_fx_toggle");
        // With nothing saved yet, music starts off at -80 and effects on at 0, and both defaults
        // are already written to PlayerPrefs.
        Assert.Equal(-80, PlayerPrefs.GetInt("music_volume"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound_fx_volume"));
        Assert.Same(off, music.GetComponent<Image>().sprite);
        Assert.Same(on, fx.GetComponent<Image>().sprite);
        Assert.Equal(-85, Mixer(mixer, "music_volume"));
        Assert.Equal(-3, Mixer(mixer, "sound_fx_volume"));

        // Each prepni flips one toggle: music turns on, giving 0 + -5 = -5 in the mixer, and
        // effects turn off, giving -80 + -3 = -83.
        music.GetComponent<prepni_button>().prepni();
        fx.GetComponent<prepni_button>().prepni();
        Assert.Same(on, music.GetComponent<Image>().sprite);
        Assert.Same(off, fx.GetComponent<Image>().sprite);
        Assert.Equal(-5, Mixer(mixer, "music_volume"));
        Assert.Equal(-83, Mixer(mixer, "sound_fx_volume"));

        // A restart reads the saved choice back.
        Host.Reset(keepData: true);
        mixer = SoundMenu(on, off);
        // The toggles here are built from scratch, so their zapnuty values can only come from what
        // the first half of the test saved.
        Assert.True(GameObject.Find("music_toggle").GetComponent<prepni_button>().zapnuty);
        Assert.False(GameObject.Find("sound_fx_toggle").GetComponent<prepni_button>().zapnuty);
        Assert.Equal(-5, Mixer(mixer, "music_volume"));
        Assert.Equal(-83, Mixer(mixer, "sound_fx_volume"));
    }

    // A button's hover and click sounds and the hand cursor.
    static AudioSource Sound(GameObject gramec, string name)
    {
        // Each sound is a separate child of gramec with a 0.2 s clip, and the returned source's
        // playCount tells how often it played.
        AudioSource a = Scenes.Node(name, gramec.transform, 0, 0).AddComponent<AudioSource>();
        a.clip = new AudioClip(name, 0.2f);
        return a;
    }

    [Fact]
    public void Button_plays_hover_and_click_sounds_and_shows_the_hand()
    {
        Texture2D hand = new Texture2D(32, 32);
        AudioSource over = null, click = null;
        GameObject btn = null, mute = null;
        Host.Build(() =>
        {
            // Camera.main looks the camera up by the MainCamera tag, so the tag is set for
            // set_cursor to be reachable through it later.
            GameObject cam = Scenes.Node("Main Camera", null, 0, 0);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<set_cursor>().cursorTexture = hand;
            GameObject canvas = Scenes.Node("Canvas", null, 0, 0);
            GameObject gramec = Scenes.Node("gramec", canvas.transform, 0, 0);
            gramec.AddComponent<PlaySound>();
            over = Sound(gramec, "button_over");
            click = Sound(gramec, "button_click");
            btn = Scenes.Node("play_btn", canvas.transform, 0, 0);
            btn.AddComponent<moj_btn_skript>();
            mute = Scenes.Node("quiet_btn", canvas.transform, 0, 0);
            // moj_btn_vlastnosti turns both sounds off for this one button only; the first button
            // has none and keeps both sounds.
            moj_btn_vlastnosti v = mute.AddComponent<moj_btn_vlastnosti>();
            v.zvuk_over = false;
            v.zvuk_click = false;
            mute.AddComponent<moj_btn_skript>();
        });
        Host.Frame();
        set_cursor sc = Camera.main.GetComponent<set_cursor>();

        // Entering plays the hover sound once, swaps the cursor to the hand texture and sets ruka;
        // exiting clears the cursor and ruka again.
        Host.PointerEnter(btn);
        Assert.Equal(1, over.playCount);
        Assert.Same(hand, Cursor.current);
        Assert.True(sc.ruka);
        Host.PointerClick(btn);
        Assert.Equal(1, click.playCount);
        Host.PointerExit(btn);
        Assert.Null(Cursor.current);
        Assert.False(sc.ruka);

        // moj_btn_vlastnosti silences a button; the hand still shows.
        Host.PointerEnter(mute);
        Host.PointerClick(mute);
        // The counts are still 1 from the first button, which shows the silenced button played
        // nothing on hover or click.
        Assert.Equal(1, over.playCount);
        Assert.Equal(1, click.playCount);
        Assert.Same(hand, Cursor.current);
    }
}

/// <summary>The look of a level: backgrounds, hints, slices, sprites, alpha, masks, lines, shadows and the small helpers.</summary>
public class LookTests
{
    public LookTests()
    {
        Host.Reset();
    }

    [Fact]
    public void Background_follows_single_level_or_whole_stage()
    {
        // Rebuilds the three backgrounds for one hrana and whole_stage_level pair and returns
        // pozadie01 to pozadie03 in order after one frame.
        GameObject[] Backgrounds(int hrana, int stage)
        {
            _menu.hrana_levelka = hrana;
            _menu.whole_stage_level = stage;
            GameObject root = null;
            Host.Build(() =>
            {
                root = Scenes.Node("pozadie", null, 0, 0);
                for (int i = 1; i <= 3; i++) Scenes.Node("pozadie0" + i, root.transform, 0, 0);
                root.AddComponent<pozadie_skript>();
            });
            Host.Frame();
            return Enumerable.Range(1, 3).Select(i => root.transform.Find("pozadie0" + i).gameObject).ToArray();
        }
        // A whole stage with hrana 0 shows all three; level 2 alone shows only pozadie02, while
        // the same hrana in a whole stage shows only pozadie01.
        Assert.True(Backgrounds(0, 1).All(b => b.activeSelf));
        Assert.Equal(new[] { false, true, false }, Backgrounds(2, 0).Select(b => b.activeSelf));
        Assert.Equal(new[] { true, false, false }, Backgrounds(2, 1).Select(b => b.activeSelf));
    }

    /// <summary>
    /// Builds a hint with its own sprite, a picture, an arrow animation and a text, plus
    /// helper_skript with min_vzd 3; iba_x chooses whether only the horizontal gap to the hero is
    /// measured.
    /// </summary>
    static GameObject Hint(float x, bool iba_x)
    {
        GameObject hint = null;
        Host.Build(() =>
        {
            hint = Scenes.Node("helper", null, x, 0);
            hint.AddComponent<SpriteRenderer>();
            Scenes.Node("obr", hint.transform, 0, 0).AddComponent<SpriteRenderer>();
            Scenes.Node("sipka01_anim", Scenes.Node("sipka01", hint.transform, 0, 0).transform, 0, 0).AddComponent<SpriteRenderer>();
            Scenes.Node("text", hint.transform, 0, 0).AddComponent<TextMeshPro>();
            helper_skript h = hint.AddComponent<helper_skript>();
            h.min_vzd = 3;
            h.iba_x = iba_x;
        });
        return hint;
    }

    /// <summary>
    /// Reads the alpha of the picture, the arrow animation and the text, the three parts that fade
    /// together.
    /// </summary>
    static float[] Alphas(GameObject hint)
    {
        return new[] { "obr", "sipka01/sipka01_anim" }.Select(p => hint.transform.Find(p).GetComponent<SpriteRenderer>().color.a)
            .Append(hint.transform.Find("text").GetComponent<TextMeshPro>().color.a).ToArray();
    }

    [Fact]
    public void Hint_fades_as_the_hero_comes_near_and_hides_in_a_whole_stage()
    {
        _menu.whole_stage_level = 0;
        GameObject hero = Scenes.Node("ragdoll_panko", null, 10, 0);
        GameObject hint = Hint(0, false);
        GameObject column = Hint(20, true);
        Host.Frames(5);
        // The hint's own SpriteRenderer is off even while its parts are fully visible; the hero at
        // x 10 is 10 units away, beyond min_vzd of 3.
        Assert.False(hint.GetComponent<SpriteRenderer>().enabled);
        Assert.All(Alphas(hint), a => Assert.Equal(1, a));

        // At x 2 the hero is within 3 of the hint: after 0.75 s the alphas are between 0.3 and 0.7
        // and after 1.55 s in all they reach 0, so the fade is gradual, not instant.
        hero.transform.position = new Vector3(2, 0, 0);
        Host.Run(0.75f);
        Assert.All(Alphas(hint), a => Assert.InRange(a, 0.3f, 0.7f));
        Host.Run(0.8f);
        Assert.All(Alphas(hint), a => Assert.Equal(0, a));
        // With iba_x only the x gap counts.
        Assert.All(Alphas(column), a => Assert.Equal(1, a));
        // At (18, 40) the x gap to the column at 20 is only 2 while the straight distance is about
        // 40; the column still fades out because only x is measured.
        hero.transform.position = new Vector3(18, 40, 0);
        Host.Run(1.6f);
        Assert.All(Alphas(column), a => Assert.Equal(0, a));

        // In a whole stage a hint 50 units away from the hero is at alpha 0 after two frames,
        // whatever the distance.
        _menu.whole_stage_level = 1;
        GameObject far = Hint(-50, false);
        Host.Frames(2);
        Assert.All(Alphas(far), a => Assert.Equal(0, a));
    }

    [Fact]
    public void Slices_sit_on_the_sprite_bounds_and_keep_their_world_size()
    {
        GameObject stred = null;
        Host.Build(() =>
        {
            Scenes.Node("bordel", null, 0, 0);
            stred = Scenes.Node("stred", null, 10, 5);
            // Scale (2, 1) and a 90 degree turn check that the pieces make up for the parent's
            // scale and that the parent's rotation is left unchanged.
            stred.transform.localScale = new Vector3(2, 1, 1);
            stred.transform.rotation = Quaternion.Euler(0, 0, 90);
            SpriteRenderer sr = stred.AddComponent<SpriteRenderer>();
            sr.size = new Vector2(2, 2);
            sr.color = new Color(1, 0, 0, 1);
            sr.sortingLayerName = "hra";
            sr.sortingOrder = 3;
            for (int i = 1; i <= 8; i++)
            {
                GameObject k = Scenes.Node("kus" + i, stred.transform, 0, 0);
                k.AddComponent<SpriteRenderer>();
                // The eight pieces start inactive; the test expects the script to switch every one
                // of them on.
                k.SetActive(false);
            }
            // nosliced_tien is a child that keeps its white color instead of taking the parent's
            // red.
            Scenes.Node("nosliced_tien", stred.transform, 0, 0).AddComponent<SpriteRenderer>();
            stred.AddComponent<sliced_skript>().size = 0.5f;
        });
        Host.Frames(2);
        Transform K(string n) => stred.transform.Find(n);
        // Pieces 1 to 8 run left to right and top to bottom, skipping the center: corners at (±1,
        // ±1) and edge centers, half the sprite size of 2 in local units.
        Vector2[] expected = { new Vector2(-1, 1), new Vector2(0, 1), new Vector2(1, 1), new Vector2(-1, 0),
            new Vector2(1, 0), new Vector2(-1, -1), new Vector2(0, -1), new Vector2(1, -1) };
        for (int i = 1; i <= 8; i++)
        {
            Transform k = K("kus" + i);
            Assert.True(k.gameObject.activeSelf);
            Assert.True(Vector3.Distance(expected[i - 1], k.localPosition) < 1e-4f, k.name + " at " + k.localPosition);
            Assert.Equal(new Color(1, 0, 0, 1), k.GetComponent<SpriteRenderer>().color);
            Assert.Equal("hra", k.GetComponent<SpriteRenderer>().sortingLayerName);
        }
        Assert.Equal(90, stred.transform.eulerAngles.z, 3);
        Assert.Equal(Color.white, K("nosliced_tien").GetComponent<SpriteRenderer>().color);
        // Sorting orders are relative to the parent's 3: edge pieces go 5 above it (8), corners 10
        // above it (13), and the parent keeps 3.
        Assert.Equal(8, K("kus2").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(13, K("kus1").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(3, stred.GetComponent<SpriteRenderer>().sortingOrder);
        // A corner's scale is the slice size 0.5 divided by the parent scale: 0.5 / 2 = 0.25 in x
        // and 0.5 / 1 = 0.5 in y, so it stays 0.5 world units square.
        Assert.Equal(new Vector3(0.25f, 0.5f, 0), K("kus1").localScale);
        Assert.Equal(new Vector3(1, 0.5f, 0), K("kus7").localScale);
        Assert.Equal(new Vector3(0.25f, 1, 0), K("kus4").localScale);
    }

    [Fact]
    public void Random_sprite_comes_from_the_list_and_every_one_can_be()
    {
        Sprite[] list = { new Sprite("a"), new Sprite("b"), new Sprite("c") };
        List<SpriteRenderer> all = new List<SpriteRenderer>();
        Host.Build(() =>
        {
            // With 40 objects and 3 sprites, the chance that some sprite never comes up is about 3
            // × (2/3)^40, roughly 3 in ten million, so the Distinct count check practically never
            // fails by chance.
            for (int i = 0; i < 40; i++)
            {
                GameObject go = Scenes.Node("kamen", null, 0, 0);
                all.Add(go.AddComponent<SpriteRenderer>());
                go.AddComponent<sprite_nahoda>().obrazky = list;
            }
        });
        Host.Frame();
        Assert.All(all, s => Assert.Contains(s.sprite, list));
        Assert.Equal(3, all.Select(s => s.sprite).Distinct().Count());
    }

    [Fact]
    public void Set_alpha_uses_its_alpha_on_an_image_the_children_or_the_sprite()
    {
        Image image = null;
        SpriteRenderer child = null, own = null;
        Host.Build(() =>
        {
            GameObject ui = Scenes.Node("panel", null, 0, 0);
            image = ui.AddComponent<Image>();
            // On a UI object the alpha goes to the Image itself.
            ui.AddComponent<set_alpha>().alpha = 0.4f;
            GameObject group = Scenes.Node("skupina", null, 0, 0);
            child = Scenes.Node("dieta", group.transform, 0, 0).AddComponent<SpriteRenderer>();
            // With vratane_deti left at its default, the alpha reaches the child's renderer.
            group.AddComponent<set_alpha>().alpha = 0.5f;
            GameObject single = Scenes.Node("sam", null, 0, 0);
            own = single.AddComponent<SpriteRenderer>();
            set_alpha s = single.AddComponent<set_alpha>();
            s.alpha = 0.6f;
            // With vratane_deti off, the object's own SpriteRenderer takes the alpha.
            s.vratane_deti = false;
        });
        Host.Frames(2);
        Assert.Equal(0.4f, image.color.a, 4);
        Assert.Equal(0.5f, child.color.a, 4);
        Assert.Equal(0.6f, own.color.a, 4);
    }

    [Fact]
    public void Mask_gets_its_materials_and_goes_to_the_back_of_the_background()
    {
        // Builds one picture and its mask with mask_visible set to visible, then returns the
        // picture's renderer and hands back the mask through the out parameter.
        SpriteRenderer Masked(bool visible, out SpriteRenderer mask)
        {
            SpriteRenderer sr = null, m = null;
            Host.Build(() =>
            {
                m = Scenes.Node("maska", null, 0, 0).AddComponent<SpriteRenderer>();
                GameObject go = Scenes.Node("obraz", null, 0, 0);
                sr = go.AddComponent<SpriteRenderer>();
                maska_skript ms = go.AddComponent<maska_skript>();
                ms.maska = m;
                ms.mask_visible = visible;
            });
            Host.Frame();
            mask = m;
            return sr;
        }
        SpriteRenderer masked = Masked(true, out SpriteRenderer mask);
        // Both the masked sprite and the mask use render queue 3001, and the mask moves to order
        // -9999 on the pozadie layer, behind the rest of the background.
        Assert.Equal("sprite_masked", masked.material.name);
        Assert.Equal(3001, masked.material.renderQueue);
        Assert.Equal("sprite_mask", mask.material.name);
        Assert.Equal(3001, mask.material.renderQueue);
        Assert.Equal("pozadie", mask.sortingLayerName);
        Assert.Equal(-9999, mask.sortingOrder);
        // A hidden mask gets the sprite_mask_collor_off material instead of sprite_mask.
        Masked(false, out mask);
        Assert.Equal("sprite_mask_collor_off", mask.material.name);
    }

    [Fact]
    public void Line_follows_its_points_and_shadows_turn_on()
    {
        LineRenderer lr = null;
        GameObject[] points = null;
        SpriteRenderer shadowed = null;
        Host.Build(() =>
        {
            GameObject line = Scenes.Node("lano", null, 0, 0);
            lr = line.AddComponent<LineRenderer>();
            // The renderer starts disabled; after one frame line_skript has switched it on.
            lr.enabled = false;
            points = new[] { Scenes.Node("a", null, 1, 2), Scenes.Node("b", null, 3, 4), Scenes.Node("c", null, 5, 0) };
            line.AddComponent<line_skript>().objekty.AddRange(points);
            GameObject s = Scenes.Node("stena", null, 0, 0);
            shadowed = s.AddComponent<SpriteRenderer>();
            // Shadows start off, so the checks at the end show that ShadowCaster turned on both
            // casting and receiving.
            shadowed.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            shadowed.receiveShadows = false;
            s.AddComponent<ShadowCaster>();
        });
        Host.Frame();
        Assert.True(lr.enabled);
        // Moving the middle point after start shows the positions are refreshed each frame rather
        // than copied once.
        points[1].transform.position = new Vector3(7, 8, 0);
        Host.Frame();
        Assert.Equal(3, lr.positionCount);
        for (int i = 0; i < 3; i++) Assert.Equal(points[i].transform.position, lr.GetPosition(i));
        Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.On, shadowed.shadowCastingMode);
        Assert.True(shadowed.receiveShadows);
    }

    [Fact]
    public void Editor_check_sizes_the_fill_and_the_collider_to_the_sprite()
    {
        GameObject go = null;
        Host.Build(() =>
        {
            go = Scenes.Node("plosina", null, 0, 0);
            go.AddComponent<SpriteRenderer>().size = new Vector2(3, 2);
            go.AddComponent<BoxCollider>();
            // The fill starts offset at (1, 1); the check moves it back to the origin.
            Scenes.Node("vypln", go.transform, 1, 1).AddComponent<SpriteRenderer>();
            go.AddComponent<nastav_vypln>();
        });
        // OnValidate is sent directly, as the editor calls it, with no frame stepped, so the
        // sizing must happen inside that call.
        Host.SendMessage(go, "OnValidate");
        Transform vypln = go.transform.Find("vypln");
        Assert.Equal(Vector3.zero, vypln.localPosition);
        // The fill copies the sprite's (3, 2) size, and the collider matches it in x and y.
        Assert.Equal(new Vector2(3, 2), vypln.GetComponent<SpriteRenderer>().size);
        Assert.Equal(new Vector3(3, 2, 2), go.GetComponent<BoxCollider>().size);
    }

    [Fact]
    public void Parent_position_and_random_animation_start_helpers()
    {
        GameObject bordel = null, ded = null, toBordel = null, toDed = null, follower = null, leader = null;
        List<Animation> anims = new List<Animation>();
        Host.Build(() =>
        {
            bordel = Scenes.Node("bordel", null, 0, 0);
            ded = Scenes.Node("ded", null, 0, 0);
            toBordel = Scenes.Node("obrazok", ded.transform, 0, 0);
            // With its default parent_string, nastav_parent moves this object out from under ded
            // to bordel.
            toBordel.AddComponent<nastav_parent>();
            toDed = Scenes.Node("obrazok2", Scenes.Node("otec", ded.transform, 0, 0).transform, 0, 0);
            // With an empty parent_string the object ends up under ded, its grandparent, instead
            // of otec.
            toDed.AddComponent<nastav_parent>().parent_string = "";
            leader = Scenes.Node("vodca", null, 4, 6);
            follower = Scenes.Node("nasledovnik", null, 1, 1);
            nastav_position np = follower.AddComponent<nastav_position>();
            np.kopirovany_gameobject = leader.transform;
            // With y off, the follower copies the leader's x but keeps its own y of 1: (4, 6)
            // gives (4, 1, 0), and after the leader moves to (-2, 9) it is (-2, 1, 0).
            np.y = false;
            // Twenty animations with 1 s clips; after 0.5 s some but not all have started, and
            // after 1.05 s each has played exactly once.
            for (int i = 0; i < 20; i++)
            {
                GameObject a = Scenes.Node("vrtula", null, 0, 0);
                Animation an = a.AddComponent<Animation>();
                an.clip = new AnimationClip("tocenie", 1);
                anims.Add(an);
                a.AddComponent<animation_random_start>();
            }
        });
        Host.Frame();
        Assert.Same(bordel.transform, toBordel.transform.parent);
        Assert.Same(ded.transform, toDed.transform.parent);
        Assert.Equal(new Vector3(4, 1, 0), follower.transform.position);
        leader.transform.position = new Vector3(-2, 9, 0);
        Host.Frame();
        Assert.Equal(new Vector3(-2, 1, 0), follower.transform.position);

        // Copies start at different moments, all within one clip length.
        Host.Run(0.5f);
        int started = anims.Count(a => a.playCount == 1);
        Assert.InRange(started, 1, anims.Count - 1);
        Host.Run(0.55f);
        Assert.All(anims, a => Assert.Equal(1, a.playCount));
    }
}
