/*
 * For the stop action, this trigger stops the player when its torso enters while still
 * approaching. It does so by setting SwipeManager.direction to Tap, which _ovladanie turns into
 * clearing left and right.
 */
using UnityEngine;

public class akcia_skript : MonoBehaviour
{
    private _ovladanie ovladanie;

    [Tooltip("stop, ")]
    public string typ_akcie = "stop";
    // Start is called before the first frame update
    void Start()
    {
        ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (_game.failed_vybehlo) return;

        if (other.name == "torso" && typ_akcie == "stop")    //Line je Panko
        {
            // Approaching means facing right with the torso left of the trigger, or facing left
            // with it to the right.
            if((move_controller_script.facing_right && other.transform.position.x < transform.position.x) || (!move_controller_script.facing_right && other.transform.position.x > transform.position.x))
            {
                SwipeManager.direction = Swipes.Tap;
            }


        }
    }
}
