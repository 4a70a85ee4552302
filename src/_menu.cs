using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main menu of the game and the global state that outlives scene loads: progress (unlocked
/// level, level being played, full-stage run), hero, lives, per-level scores and stars, per-stage
/// gems, sound offsets, and the actions other scenes call (save, exit, rewarded video, shake).
/// Levels are numbered 1 to 70, seven per stage: six sub-levels, then the whole stage, so stage k
/// holds levels 7k-6 to 7k. Arrays per level are indexed by level - 1 and arrays per stage by
/// stage - 1. The saved progress is read back when the menu scene starts.
/// </summary>
public class _menu : MonoBehaviour
{
    /// <summary>
    /// Number of levels: ten stages of seven.
    /// </summary>
    static int pocet_leveliek = 70;
    static int pocet_stagov = pocet_leveliek / 7;

    /// <summary>
    /// Highest unlocked level.
    /// </summary>
    public static int levelka = 1;
    /// <summary>
    /// Level being played; 0 = not set.
    /// </summary>
    public static int hrana_levelka;
    /// <summary>
    /// 0 = a single sub-level run; 1 to 6 = the part of a full-stage run.
    /// </summary>
    public static int whole_stage_level;
    /// <summary>
    /// Selected hero, 1 to 6.
    /// </summary>
    public static int typ = 1;
    public static int zivoty = 3;
    /// <summary>
    /// Maximum lives per level.
    /// </summary>
    public static int[] zivoty_max = Enumerable.Repeat(3, pocet_leveliek).ToArray();
    /// <summary>
    /// Best score per level.
    /// </summary>
    public static int[] pole_score = new int[pocet_leveliek];
    /// <summary>
    /// Stars per level: three characters "0" or "1", one per challenge.
    /// </summary>
    public static string[] pole_hviezdy = Enumerable.Repeat("000", pocet_leveliek).ToArray();
    /// <summary>
    /// Gems collected in the current full-stage run.
    /// </summary>
    public static int pocet_gems;
    /// <summary>
    /// Best gem count per stage.
    /// </summary>
    public static int[] pole_gems = new int[pocet_stagov];
    /// <summary>
    /// Gems needed to finish each stage (one gem per part won, six parts).
    /// </summary>
    public static int[] pole_gems_min = Enumerable.Repeat(4, pocet_stagov).ToArray();
    /// <summary>
    /// Scene that _scene_medzi loads next.
    /// </summary>
    public static string scena_po_medziscene = "_menu";
    /// <summary>
    /// Returning to the menu opens the level list at once.
    /// </summary>
    public static bool ukaz_hned_levelky;
    /// <summary>
    /// The menu is showing the level list.
    /// </summary>
    public static bool levelky_ukazane;
    /// <summary>
    /// A new page of levels has just been unlocked.
    /// </summary>
    public static bool prave_odomknuta_nova_strana;
    /// <summary>
    /// Unix time in seconds of the last rewarded-video reward.
    /// </summary>
    public static int restore_epoch_time;
    /// <summary>
    /// Decibels added to the stored volumes before they reach the mixer.
    /// </summary>
    public static float zmena_decibelov_music;
    public static float zmena_decibelov_sound_fx;
    /// <summary>
    /// Scene loads held back in the background by _game.
    /// </summary>
    public static AsyncOperation ao2;
    public static AsyncOperation ao3;

    void Awake()
    {
        nacitaj_hru();
    }

    /// <summary>
    /// Now in Unix seconds.
    /// </summary>
    public static int current_epoch_time()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Sub-level (1 to 6) of a level number; 7 is the stage's whole-stage entry.
    /// </summary>
    public static int podlevelka(int levelka)
    {
        return (levelka - 1) % 7 + 1;
    }

    /// <summary>
    /// A full-stage run is in progress.
    /// </summary>
    public static bool is_whole_stage()
    {
        return whole_stage_level != 0;
    }

    /// <summary>
    /// Saves the progress in PlayerPrefs and writes them out at once.
    /// </summary>
    public static void uloz_hru()
    {
        PlayerPrefs.SetInt("levelka", levelka);
        PlayerPrefs.SetInt("typ", typ);
        PlayerPrefs.SetInt("zivoty", zivoty);
        PlayerPrefs.SetInt("restore_epoch_time", restore_epoch_time);
        PlayerPrefs.SetString("pole_score", string.Join(",", pole_score));
        PlayerPrefs.SetString("pole_hviezdy", string.Join(",", pole_hviezdy));
        PlayerPrefs.SetString("pole_gems", string.Join(",", pole_gems));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the saved progress back; with nothing saved, a new game.
    /// </summary>
    static void nacitaj_hru()
    {
        levelka = PlayerPrefs.GetInt("levelka", 1);
        typ = PlayerPrefs.GetInt("typ", 1);
        zivoty = PlayerPrefs.GetInt("zivoty", zivoty_max[levelka - 1]);
        restore_epoch_time = PlayerPrefs.GetInt("restore_epoch_time", 0);
        string[] score = PlayerPrefs.GetString("pole_score", "").Split(',');
        string[] hviezdy = PlayerPrefs.GetString("pole_hviezdy", "").Split(',');
        string[] gems = PlayerPrefs.GetString("pole_gems", "").Split(',');
        for (int i = 0; i < pocet_leveliek; i++)
        {
            pole_score[i] = i < score.Length && score[i] != "" ? int.Parse(score[i]) : 0;
            pole_hviezdy[i] = i < hviezdy.Length && hviezdy[i].Length == 3 ? hviezdy[i] : "000";
        }
        for (int i = 0; i < pocet_stagov; i++)
        {
            pole_gems[i] = i < gems.Length && gems[i] != "" ? int.Parse(gems[i]) : 0;
        }
    }

    /// <summary>
    /// Counts the total of the best scores after a first clear and logs it.
    /// </summary>
    public static void spocitaj_score()
    {
        print("score spolu: " + pole_score.Sum());
    }

    /// <summary>
    /// Leaves the game.
    /// </summary>
    public static void exituj2()
    {
        Application.Quit();
    }

    /// <summary>
    /// The "watch" button: shows a rewarded video; its reward resets restore_epoch_time.
    /// </summary>
    public static void watch_btn_click_static()
    {
        FindObjectOfType<admobdemo>().ukaz_rewarded();
    }

    /// <summary>
    /// Shakes the camera ("earthquake") for trvanie seconds by up to sila units.
    /// </summary>
    public static void zemetrasenie(float trvanie, float sila)
    {
        Awesome2DCamera kamera = Camera.main.GetComponent<Awesome2DCamera>();
        kamera.shakeDuration = trvanie;
        kamera.shakeAmount = sila;
    }
}
