using UnityEngine;
using System.Linq;

/// <summary>
/// Main menu of the game and the global state that outlives scene loads: progress (unlocked
/// level, level being played, full-stage run), hero, lives, per-level scores and stars, per-stage
/// gems, sound offsets, and the actions other scenes call (save, exit, rewarded video, shake).
/// Levels are numbered 1 to 70, seven per stage; arrays per level are indexed by level - 1 and
/// arrays per stage by stage - 1.
/// </summary>
public class _menu : MonoBehaviour
{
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
    public static int[] zivoty_max = Enumerable.Repeat(3, 71).ToArray();
    /// <summary>
    /// Best score per level.
    /// </summary>
    public static int[] pole_score = new int[71];
    /// <summary>
    /// Stars per level: three characters "0" or "1", one per challenge.
    /// </summary>
    public static string[] pole_hviezdy = Enumerable.Repeat("000", 71).ToArray();
    /// <summary>
    /// Gems collected in the current full-stage run.
    /// </summary>
    public static int pocet_gems;
    /// <summary>
    /// Best gem count per stage.
    /// </summary>
    public static int[] pole_gems = new int[11];
    /// <summary>
    /// Gems needed to finish each stage.
    /// </summary>
    public static int[] pole_gems_min = new int[11];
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

    /// <summary>
    /// Now in Unix seconds.
    /// </summary>
    public static int current_epoch_time()
    {
        return 0;
    }

    /// <summary>
    /// Sub-level (1 to 6) of a level number.
    /// </summary>
    public static int podlevelka(int levelka)
    {
        return 0;
    }

    /// <summary>
    /// A full-stage run is in progress.
    /// </summary>
    public static bool is_whole_stage()
    {
        return false;
    }

    /// <summary>
    /// Saves the progress.
    /// </summary>
    public static void uloz_hru()
    {
    }

    /// <summary>
    /// Recomputes the totals after a first clear.
    /// </summary>
    public static void spocitaj_score()
    {
    }

    /// <summary>
    /// Leaves the game.
    /// </summary>
    public static void exituj2()
    {
    }

    /// <summary>
    /// The "watch" button: rewarded video.
    /// </summary>
    public static void watch_btn_click_static()
    {
    }

    /// <summary>
    /// Shakes the camera ("earthquake").
    /// </summary>
    public static void zemetrasenie(float trvanie, float sila)
    {
    }
}
