/*
 * Cancels all LeanTween tweens on waking unless the active scene is scene_created, and writes
 * default volumes to PlayerPrefs on first run. It then loads them into static fields that drive
 * the two toggle buttons and the mixer's exposed volumes, offset by values from _menu.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class player_prefs : MonoBehaviour {
	public AudioMixer masterMixer;
	/// <summary>
	/// Music defaults to -80 and effects to 0, so on first run music shows as off and effects as
	/// on.
	/// </summary>
	private static int music_volume=-80;
	private static int sound_fx_volume;
	void Awake () {
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name != "scene_created") {
			LeanTween.cancelAll ();
		}
	}
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("music_volume")==false) {
			PlayerPrefs.SetInt ("music_volume", music_volume);
			PlayerPrefs.SetInt ("sound_fx_volume", sound_fx_volume);
			PlayerPrefs.Save ();
		}
		nacitaj ();
		nastav_tlacidla_zvuku ();
	}

	public void nacitaj ()
	{
		music_volume = PlayerPrefs.GetInt ("music_volume");
		sound_fx_volume = PlayerPrefs.GetInt ("sound_fx_volume");
	}

	public void nastav_tlacidla_zvuku()
	{
		// Reloads from PlayerPrefs first, so calling this alone after a change picks up the new
		// values.
		nacitaj ();
		// 0 is the on state: zapnuty true and the first image; any other value shows the second
		// image.
		if (music_volume == 0)
		{
			GameObject.Find ("music_toggle").GetComponent<prepni_button> ().zapnuty = true;
			GameObject.Find ("music_toggle").GetComponent<Image> ().sprite = GameObject.Find ("music_toggle").GetComponent<prepni_button> ().myFirstImage;
		}
		else
		{
			GameObject.Find ("music_toggle").GetComponent<prepni_button> ().zapnuty = false;
			GameObject.Find ("music_toggle").GetComponent<Image> ().sprite = GameObject.Find ("music_toggle").GetComponent<prepni_button> ().mySecondImage;
		}
		if (sound_fx_volume == 0) {
			GameObject.Find ("sound_fx_toggle").GetComponent<prepni_button> ().zapnuty = true;
			GameObject.Find ("sound_fx_toggle").GetComponent<Image> ().sprite = GameObject.Find ("sound_fx_toggle").GetComponent<prepni_button> ().myFirstImage;
		} else 
		{
			GameObject.Find ("sound_fx_toggle").GetComponent<prepni_button> ().zapnuty = false;
			GameObject.Find ("sound_fx_toggle").GetComponent<Image> ().sprite = GameObject.Find ("sound_fx_toggle").GetComponent<prepni_button> ().mySecondImage;
		}
		masterMixer.SetFloat ("music_volume", music_volume+_menu.zmena_decibelov_music);
		masterMixer.SetFloat ("sound_fx_volume", sound_fx_volume+_menu.zmena_decibelov_sound_fx);
	}
}
