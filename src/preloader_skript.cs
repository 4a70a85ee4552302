/*
 * Shows a loading bar that first fills on a timer. It then loads _menu.scena_po_medziscene
 * asynchronously and holds activation until the shown bar is full. Start also calls
 * _game.spusti_hru and admobdemo.znic_banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class preloader_skript : MonoBehaviour {

    bool spustene;
    Image bar;
    float progress_fake;
    float progress;
    float progress_zobrazeny;
    float akoze_nahrava_do = 0.2f;
    
    void Start () {

        _game.spusti_hru();
        spustene = false;
        bar = GameObject.Find("Canvas/bar").GetComponent<Image>();
        admobdemo.znic_banner();
    }

	void Update () {

        if (!spustene)
        {
            // The load starts only after the timed fill passes 0.2, so the bar always moves first.
            if (bar.fillAmount > akoze_nahrava_do)
            {
                spustene = true;
                StartCoroutine(AsynchronousLoad(_menu.scena_po_medziscene));
            }
        }

        // Grows by 0.5 per second, reaching 1 after about two seconds.
        progress_fake += 0.5f * Time.deltaTime;

        progress_zobrazeny = progress_fake;
        // Real progress is shown only when it lags the timed value and is above 0.2. For example,
        // timed 0.6 with real 0.4 shows 0.4, while real 0.1 shows 0.6.
        if (progress < progress_fake && progress > akoze_nahrava_do)
        {
            progress_zobrazeny = progress; 
        }

        bar.fillAmount = progress_zobrazeny;

    }

    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // With activation off, Unity stops reporting progress at 0.9, so dividing by 0.9 maps
            // loading to 0–1.
            progress = Mathf.Clamp01(ao.progress / 0.9f);

            // The scene switches only when loading has paused at 0.9 and the shown bar is full.
            if (ao.progress == 0.9f && progress_zobrazeny >= 1)
            {
                ao.allowSceneActivation = true;
            }
            
           
            yield return null;
        }
    }
}
