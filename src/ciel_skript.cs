using UnityEngine;

/// <summary>
/// The finish (goal) of a level: the hero's torso entering its trigger wins the level.
/// Items carried in are told apart by predmet_dotknuty_skript, which looks for this component.
/// </summary>
public class ciel_skript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        // _game ignores the call once the level has already been won or failed.
        if (other.name == "torso")
        {
            Camera.main.GetComponent<_game>().zavolaj_well_done();
        }
    }
}
