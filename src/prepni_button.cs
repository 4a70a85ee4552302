/*
 * Toggles music or sound effects. The mixer parameter is chosen by the object's name. Each toggle
 * sets the level and sprite, stores the choice in PlayerPrefs, then has player_prefs reload and
 * refresh the sound buttons.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

 

public class prepni_button : MonoBehaviour {

    public Sprite myFirstImage;
    public Sprite mySecondImage;
   
    Image image;
    /// <summary>
    /// Starts true and is not read from PlayerPrefs here, so the first call always switches off.
    /// </summary>
    public bool zapnuty = true;

    public AudioMixer masterMixer;

    public player_prefs pp;
    // Use this for initialization
    void Start () {
        image = GetComponent<Image>();
	}
	
    public void prepni()
    {
        zapnuty = !zapnuty;

        // For any other object name, zapnuty still flips and prefs are still saved, but no sound
        // changes.
        if (gameObject.name == "music_btn" || gameObject.name == "music_toggle")
        {
            if (zapnuty)
            {
                // The mixer gets _menu.zmena_decibelov_music, while prefs store 0 as the on
                // marker.
                masterMixer.SetFloat("music_volume", _menu.zmena_decibelov_music);
                image.sprite = myFirstImage;
                PlayerPrefs.SetInt("music_volume", 0);
            }
            else
            {
                // -80 dB is the AudioMixer minimum, which silences the group.
                masterMixer.SetFloat("music_volume", -80);
                image.sprite = mySecondImage;
                PlayerPrefs.SetInt("music_volume", -80);
            }
        }
            
        if (gameObject.name == "sound_fx_btn"  || gameObject.name == "sound_fx_toggle")
        {
            if (zapnuty)
            {
                masterMixer.SetFloat("sound_fx_volume", _menu.zmena_decibelov_sound_fx);
                image.sprite = myFirstImage;
                PlayerPrefs.SetInt("sound_fx_volume", 0);
            }
            else
            {
                masterMixer.SetFloat("sound_fx_volume", -80);
                image.sprite = mySecondImage;
                PlayerPrefs.SetInt("sound_fx_volume", -80);
            }
        }

        // Writes the prefs to disk before pp.nacitaj reads them back.
        PlayerPrefs.Save();
        pp.nacitaj();
        pp.nastav_tlacidla_zvuku();


    }
}
