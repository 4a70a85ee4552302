/*
 * Loads the "_menu" scene one second after this object starts, through a LeanTween delayed call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class load_scene : MonoBehaviour {
    private static System.Action st;

	// Use this for initialization
	void Start () {
        LeanTween.delayedCall(1, () => SceneManager.LoadScene("_menu"));
    }
}
