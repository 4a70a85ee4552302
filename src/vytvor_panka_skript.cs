using UnityEngine;

/// <summary>
/// Sets the sub-level being played in a stage scene (ppp), before any other script of the scene
/// starts.
/// </summary>
public class vytvor_panka_skript : MonoBehaviour
{
    /// <summary>
    /// Current sub-level of the stage scene, 1 to 6.
    /// </summary>
    public static int ppp = 1;

    void Awake()
    {
        // A full stage plays its parts in order; a single run plays the sub-level of the chosen
        // level. A scene opened without the menu (no level chosen) plays its first sub-level.
        if (_menu.is_whole_stage())
        {
            ppp = _menu.whole_stage_level;
        }
        else if (_menu.hrana_levelka != 0)
        {
            ppp = _menu.podlevelka(_menu.hrana_levelka);
        }
        else
        {
            ppp = 1;
        }
    }
}
