/*
 * Runs the level-complete screen. When a level is won, well_done_prid works out which of the
 * level's three goals were newly met, writes the score and the merged star string into the _menu
 * save arrays, and slides the panel in. In a normal level (whole_stage_level 0), hviezdy_prid then
 * flies the new stars in and sets pocitanie_zapnute. That flag makes FixedUpdate run
 * animuj_pocitanie until the time bonus reaches zero, after which ukaz_buttons pops the buttons
 * in. In a full-stage part (whole_stage_level not 0), gems_prid adds a gem and the buttons follow
 * at once. zisti_pocet_ziskanych_hviezd must run before zapis_score, because the saved star string
 * is merged from the flags it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Start looks up a fixed child layout: score_txt, ulohy_txt, time_txt, napis_txt, gems_txt,
/// buttons and hviezdy/hviezda01..03. It also needs a sibling gramec holding PlaySound and the
/// Canvas objects rating_menu1, rating_menu2, info_menu, info_btn and well_done. GetComponent is
/// called straight on each Find result, so a missing object makes Start fail with a null reference.
/// </summary>
public class well_done_skript : MonoBehaviour {

    /// <summary>
    /// Set in zapis_score only when a replay beats a nonzero stored score. animuj_pocitanie reads
    /// it once counting ends and appends the NEW RECORD line.
    /// </summary>
    private bool napis_new_record;

    private RectTransform well_done;
    private GameObject buttons;
    /// <summary>
    /// Gate for FixedUpdate. zapni_pocitanie sets it. animuj_pocitanie clears it when the bonus
    /// runs out, and ukaz_buttons clears it too, so the button sequence starts only once per run.
    /// </summary>
    private bool pocitanie_zapnute;
    /// <summary>
    /// Remaining time bonus, counted down by one per animation step. well_done_prid fills it from
    /// time_pre_score minus the game time, clamped at 0.
    /// </summary>
    private int cas_anim;
    /// <summary>
    /// Score shown during the count-up. It starts at 100 in well_done_prid and grows by nasobok * 2
    /// on every step.
    /// </summary>
    private int score_anim;
    /// <summary>
    /// Seconds left until the next count-up step. It starts at 0, so the first FixedUpdate with
    /// counting on steps at once; after that it is refilled from frekvencia_pov.
    /// </summary>
    private float frekvencia;
    private PlaySound ps;
    private TextMeshProUGUI ulohy_txt;
    private TextMeshProUGUI ulohy2_txt;
    private TextMeshProUGUI score_txt;
    private TextMeshProUGUI time_txt;
    private TextMeshProUGUI gems_txt;
    private TextMeshProUGUI napis_txt;
    private TextMeshProUGUI no_bike_txt;

    /// <summary>
    /// Stars newly earned in this run. They are reset in Start and set only by
    /// zisti_pocet_ziskanych_hviezd, and only for goals whose saved digit is "0", so a star owned
    /// before never turns true again.
    /// </summary>
    public static bool hviezda1_ziskana;
    public static bool hviezda2_ziskana;
    public static bool hviezda3_ziskana;
    /// <summary>
    /// Number of stars this run adds, from 0 to 3. It picks the banner text and decides whether
    /// hviezdy_prid animates anything.
    /// </summary>
    public static int pocet_ziskanych_hviezd;

    private RectTransform hviezda1;
    private RectTransform hviezda2;
    private RectTransform hviezda3;

    private RectTransform rating_menu1;
    private RectTransform info_menu;
    private GameObject info_btn;
    private RectTransform rating_menu2;

    /// <summary>
    /// Layout positions of the three stars, captured in Start before the stars are parked off
    /// screen. The fly-in tweens and the instant placement of owned stars both return them here.
    /// </summary>
    private Vector3 poloha_h1;
    private Vector3 poloha_h2;
    private Vector3 poloha_h3;

    /// <summary>
    /// Set only when the last full-stage part (whole_stage_level 6) finishes with at least the
    /// stage's minimum gem count. Start clears it.
    /// </summary>
    public static bool novy_hero_odomknuty;
    /// <summary>
    /// Original scale of the buttons group. Start shrinks the group to zero, and the pop-in tweens
    /// back to this value.
    /// </summary>
    private Vector3 sc;

    /// <summary>
    /// Step counter for animuj_pocitanie. The coin sound plays on even values, so on every second
    /// step.
    /// </summary>
    private int cinknutie;

    /// <summary>
    /// True while the info menu is meant to be open. info_menu_prid sets it before the test_level
    /// check, so it turns true there even though the menu is not moved.
    /// </summary>
    public bool info_menu_vybehnute;
    /// <summary>
    /// Count tested by goals such as "get 1 star", "get 2 stars" and "get 3 stars" (pocet_hviezd
    /// &gt;= 1, &gt;= 2, &gt;= 3). It is set to 0 in Start.
    /// </summary>
    public static int pocet_hviezd = 0;

    /// <summary>
    /// Score weight of one time-bonus unit. The saved score counts each unit as nasobok (100); the
    /// count-up animation adds nasobok * 2 (200) per unit.
    /// </summary>
    private int nasobok                  =                   100;
    /// <summary>
    /// Bonus ceiling. A level finished at game time cas_hry leaves time_pre_score - cas_hry bonus
    /// units, never fewer than 0; finishing at 30 or later gives no bonus.
    /// </summary>
    private int time_pre_score           =                   30;

    /// <summary>
    /// Refill value for frekvencia: 0.04 s between count-up steps. It is written as 4/100f so the
    /// division is done in float; 4/100 in integers would be 0.
    /// </summary>
    private float frekvencia_pov         =                   4/100f;
    /// <summary>
    /// Star string of the level as it was before this run, copied in
    /// vypocitaj_ulozny_string_hviezd. The default "000" shows no star as already owned.
    /// </summary>
    private string akt2                                      =                  "000";

	/// <summary>
	/// Resets the per-run statics, caches UI references and parks the stars and buttons in their
	/// start state. It must run before well_done_prid, which uses everything cached here.
	/// </summary>
	void Start () {

        // A zero hrana_levelka is replaced by the level number worked out from the scene. Every
        // save array below is indexed with hrana_levelka - 1, so 0 has no slot.
        if (_menu.hrana_levelka == 0) {
            _menu.hrana_levelka = _moje.levelka_podla_sceny();
            print("_menu.hrana_levelka = _moje.levelka_podla_sceny();  ................aby sa to nezaseklo ");
        }

        // Static fields keep their values across scene loads, so each run clears them here.
        // Otherwise a hero-unlock flag or a star count from an earlier run would carry over.
        novy_hero_odomknuty = false;
        pocet_hviezd = 0;

        pocet_ziskanych_hviezd = 0;

        // resetnutie znamih hviezd!
        hviezda1_ziskana = false;
        // The star flags are only ever set to true during a run, so this reset is the only thing
        // that clears them between runs.
        hviezda2_ziskana = false;
        hviezda3_ziskana = false;

        well_done = GameObject.Find("well_done").GetComponent<RectTransform>();

        score_txt = transform.Find("score_txt").GetComponent<TextMeshProUGUI>();
        ulohy_txt = transform.Find("ulohy_txt").GetComponent<TextMeshProUGUI>();
        time_txt =  transform.Find("time_txt").GetComponent<TextMeshProUGUI>();
        napis_txt = transform.Find("napis_txt").GetComponent<TextMeshProUGUI>();

        gems_txt = transform.Find("gems_txt").GetComponent<TextMeshProUGUI>();
        buttons = transform.Find("buttons").gameObject;
        sc = buttons.transform.localScale;
        // A zero-duration scale tween hides the buttons group at once. ukaz_buttons later snaps it
        // to double size and tweens it back to sc.
        LeanTween.scale(buttons, Vector3.zero, 0f);

        // ps plays named clips through zahraj_shot. Its hit01 child AudioSource is also reached
        // directly later to change the pitch.
        ps = transform.parent.Find("gramec").GetComponent<PlaySound>();

        //  HVIEZDY skupina
        hviezda1 = transform.Find("hviezdy/hviezda01").GetComponent<RectTransform>();
        // The three stars share the parent hviezdy. Start hides that parent as a whole in
        // full-stage parts.
        hviezda2 = transform.Find("hviezdy/hviezda02").GetComponent<RectTransform>();
        hviezda3 = transform.Find("hviezdy/hviezda03").GetComponent<RectTransform>();

        // aby pri tom rychlom prechode nenastali premenene problemy, dam sem aj tento riadok
        poloha_h1 = hviezda1.anchoredPosition;
        poloha_h2 = hviezda2.anchoredPosition;
        poloha_h3 = hviezda3.anchoredPosition;

        // The anchored positions were read above, before these zero-time moves park the stars at y
        // 1200 (x -500, 0 and 500). Reading them after the moves would make the fly-in target the
        // parked spot.
        LeanTween.move(hviezda1, new Vector3(-500, 1200, 0), 0f);
        LeanTween.move(hviezda2, new Vector3(0, 1200, 0), 0f);
        LeanTween.move(hviezda3, new Vector3(500, 1200, 0), 0f);

        // Stars start at eight times their size, so the fly-in shrinks them to 1 while moving them
        // down.
        LeanTween.scale(hviezda1, Vector3.one * 8, 0f);
        LeanTween.scale(hviezda2, Vector3.one * 8, 0f);
        LeanTween.scale(hviezda3, Vector3.one * 8, 0f);

        // These paths start from the scene root under Canvas, not from this object, so the menus
        // are outside the well_done panel.
        rating_menu1 = GameObject.Find("Canvas/rating_menu1").GetComponent<RectTransform>();
        rating_menu2 = GameObject.Find("Canvas/rating_menu2").GetComponent<RectTransform>();
        info_menu = GameObject.Find("Canvas/info_menu").GetComponent<RectTransform>();
        info_btn = GameObject.Find("Canvas/info_btn");
        // ulohy2_txt sits in the info menu. Every place that writes the goal text also copies it
        // here.
        ulohy2_txt = info_menu.Find("ulohy2_txt").GetComponent<TextMeshProUGUI>();

        // ulohy2 v info menu

        well_done.gameObject.SetActive(false);

        // spravca leveliek
        if (_menu.whole_stage_level == 0)
        {
            // A normal level shows stars, so the gem counter is hidden.
            gems_txt.gameObject.SetActive(false);
        }

        else {
            // A full-stage part shows gems instead, so the whole star group is switched off.
            hviezda1.parent.gameObject.SetActive(false);
        }

        // A full-stage run counts its gems from part 1, whether part 1 is won or lost.
        if (_menu.whole_stage_level == 1) {
            // From here gems_prid adds one gem per finished part, and whole_stage_level 6 checks
            // the total against the stage minimum.
            _menu.pocet_gems = 0;
        }

    }

	/// <summary>
	/// Does work only while pocitanie_zapnute is true. A normal level steps the score count-up. A
	/// full-stage part has nothing to count, so ukaz_buttons is called directly; it clears the
	/// flag, which stops a repeat on the next fixed step.
	/// </summary>
	void FixedUpdate () {

        if (pocitanie_zapnute)
        {
            if (_menu.whole_stage_level == 0)
            {
                animuj_pocitanie();
            }
            else { 
                ukaz_buttons();
            }

        }

    }

    /// <summary>
    /// Moves one bonus unit into the score per step. Example: game time 12 gives cas_anim 18, so 18
    /// steps of +200 take the shown score from 100 to 3700. The following step finds cas_anim at 0
    /// and starts the buttons.
    /// </summary>
    void animuj_pocitanie() {

        // odpocitavame upravene cislo!
        frekvencia -= Time.deltaTime;

        // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so the step rate follows the
        // physics step setting rather than the frame rate.
        if (frekvencia < 0) {

            // vynulujem frekvenciu
            frekvencia = frekvencia_pov;

            // If the bonus is already 0 (finished at or after time_pre_score), the first step goes
            // straight to the else branch. The buttons then appear with the score still at 100.
            if (cas_anim > 0) {

                //cas sa odcita
                cas_anim--;
                // take veci tu budu takto....
                if (cas_anim < 0) {
                    cas_anim = 0;
                }

                // score sa pripocita
                score_anim += (nasobok * 2);

                // a aplikuju sa tieto cisla na objekty  (asi by bolo rozumnejsie tu updateovat len text na objektoch  - ale inak to asi nepojde
                time_txt.text = "time bonus: " + cas_anim;
                score_txt.text = "score: " + score_anim;

                // cinkot pri pripocitavani score - (zvukovy efekt)
                cinknutie++;
                // The sound plays only on even step counts, which halves the rate of coin clinks
                // against the counting.
                if (cinknutie % 2 == 0) {
                    ps.zahraj_shot ("coin_well_done");
                }


            }
            else
            {

                // Clearing the flag stops further steps. ukaz_buttons clears it again, which
                // matters when FixedUpdate calls it directly.
                pocitanie_zapnute = false;
                ukaz_buttons();

                if (napis_new_record)
                {
                    // Appended after ukaz_buttons so the record line ends up at the end of the
                    // final score text.
                    score_txt.text += "\n\nNEW RECORD!";
                }

            }
        }

    }
    /// <summary>
    /// Shows the end buttons with a timed sequence and removes the banner ad. It also schedules
    /// either a rating prompt or an interstitial. It is reached once per run, from animuj_pocitanie
    /// in normal levels or from FixedUpdate in full-stage parts.
    /// </summary>
    void ukaz_buttons() {
        // A stored "no_ads" key, with any value, removes that button and shifts restart and
        // continue to x -63 and 76 to close the gap.
        if (PlayerPrefs.HasKey("no_ads"))
        {
            
            buttons.transform.Find("no_ads_btn").gameObject.SetActive(false);

            LeanTween.moveX(buttons.transform.Find("restart_btn2").GetComponent<RectTransform>(), -63f, 0);
            LeanTween.moveX(buttons.transform.Find("continue_btn2").GetComponent<RectTransform>(), 76f, 0);
      


        }

        pocitanie_zapnute = false;
        // The time-bonus line is hidden once counting is over; only the score text stays.
        time_txt.gameObject.SetActive(false);

        // Base unit for the delays below. Particles come at 0.1 s, the rating prompt or ad at 1.0
        // s, and the button pop at 1.6 s.
        float inac_rychlost_zobrazovania_buttons = 0.4f;

        // Coin particles and the respawn sound play only in normal levels, where a score was
        // counted.
        if (_menu.whole_stage_level == 0)
        {
            LeanTween.delayedCall(inac_rychlost_zobrazovania_buttons * 0.25f, () =>
            {

                ps.zahraj_shot("respawn"); transform.Find("particles_peniaze").GetComponent<ParticleSystem>().Play();
            });
        }
        // ppp is read now and captured by the delayed call, so the check uses the sub-level at
        // this moment.
        int podlevelka = vytvor_panka_skript.ppp;
        int podla_scen = _moje.levelka_podla_sceny();  // pouzil som namiesto _menu.levelka , pretoze ak clovec obnovi dalsie scenu (dohra celu hru) tam sa nenaplni levelka.

        // The banner is removed here as well as in well_done_prid, so it is gone whichever path
        // reached the buttons.
        admobdemo.znic_banner();

        LeanTween.delayedCall(inac_rychlost_zobrazovania_buttons * 2.5f, () =>
        {
            // The rating prompt appears only after sub-level 6, and only until one of the rating
            // handlers stores the "rating" key; HasKey ignores the stored value. Otherwise an
            // interstitial is shown when _menu.levelka is above 4. _menu.levelka is the progress
            // counter, which zapis_score may just have raised, not the level played.
            if (podlevelka == 6 && !PlayerPrefs.HasKey("rating") ) {
                rating_menu1_prid();
            }

            // ak je level vyssi ako 4 (takze od pati malej levelky zacina reklama)
            // zobraz interi
            else if(_menu.levelka > 4){ admobdemo.ukaz_reklamu(); };



        });


        // The button pop comes last, after the rating menu or ad call, so the menu can cover the
        // screen before the buttons land.
        LeanTween.delayedCall(inac_rychlost_zobrazovania_buttons * 4f, () =>
        {
            // no toto je kus cool chytaky na zobrazovanie buttonov - skok z malej velkosti a potom sa smrpka.
            // potom sa to pootaca v smere aj v protismere hodinovych ruciciek...
            // a potom nastava zemetrasenie. 
            LeanTween.scale(buttons, sc * 2f, 0f);
            // The group snaps to double scale and -30 degrees at once, then both tween back over
            // 0.3 s. Meanwhile _menu.zemetrasenie shakes the screen, so the buttons appear to slam
            // into place.
            LeanTween.rotateZ(buttons, -30f, 0f);
            LeanTween.scale(buttons, sc, 0.3f);
            LeanTween.rotateZ(buttons, 0f, 0.3f);
            _menu.zemetrasenie(0.7f, 0.4f);
            //zahraj zvuk.... 
            ps.transform.Find("hit01").GetComponent<AudioSource>().pitch = 1f;
            // The pitch is set back to 1 first, because the star fly-ins leave the hit01 source at
            // a raised pitch.
            ps.zahraj_shot("hit01");


        });

    }

    /// <summary>
    /// Runs 0.4 s after the panel starts sliding in. It first puts stars owned before this run in
    /// their places, then flies in the newly won ones one after another, and finally starts the
    /// count-up.
    /// </summary>
    void hviezdy_prid(){

        // toto je zas kvoli tomu hrozne rychlemu prechodu na scenu ked um. testuje level developer.
        // tu sa ukazu hviezdy na spravnejm mieste ked je witnesed v permanentnom stave.

        string akt = akt2;
        // akt2 is set by vypocitaj_ulozny_string_hviezd inside zapis_score. Where zapis_score saves
        // nothing (test_level) it keeps "000": no star was owned before.
        if(akt.Substring (0,1 )== "1"){
            // An already owned star is moved and scaled back at once with no animation. A digit of
            // "1" in akt2 cannot also be a new star, since new flags need a "0".
            LeanTween.move(hviezda1, poloha_h1, 0f);
            LeanTween.scale(hviezda1, Vector3.one , 0f);
        }
        if (akt.Substring(1, 1) == "1")
        {
            LeanTween.move(hviezda2, poloha_h2, 0f);
            LeanTween.scale(hviezda2, Vector3.one, 0f);
        }
        if (akt.Substring(2, 1) == "1")
        {
            LeanTween.move(hviezda3, poloha_h3, 0f);
            LeanTween.scale(hviezda3, Vector3.one, 0f);
        }



        // Stagger between fly-ins: star 2 starts 0.55 s after star 1, and star 3 starts 1.1 s
        // after.
        float rychlost_spawnu_hviezdy        =       0.55f;

        // ak som nezobral ani jednu hviezdu, tak preskoc animacie a zapni scitanie bodov
        if (pocet_ziskanych_hviezd == 0)
        {  
            // With no new stars there is no fly-in, and the count-up starts straight away.
            zapni_pocitanie();
            return;   
        }



        // Starts equal to pocet_ziskanych_hviezd; the completion callbacks below add to it later.
        int pocet_animacii                  =      pocet_ziskanych_hviezd;

        // zapni hviezdy na ich zasluhe


        ////////////////////////////
        if (hviezda1_ziskana)
        {
            // Each new star moves in over 0.6 s while spinning once and shrinking from 8x to 1x
            // over 0.9 s. The landing shake and hit sound therefore fire before the spin and
            // shrink finish.
            LeanTween.move(hviezda1, poloha_h1, 0.6f).setOnComplete(()=>{

                // Star 1 plays hit01 at pitch 0.75, then raises it to 1.0. Stars 2 and 3 build on
                // whatever pitch is left. With all three stars new, the hits play at 0.75, 1.25
                // and 1.25.
                _menu.zemetrasenie(0.4f, 0.2f); ps.transform.Find("hit01").GetComponent<AudioSource>().pitch = 0.75f; ps.zahraj_shot("hit01");
                ps.transform.Find("hit01").GetComponent<AudioSource>().pitch += 0.25f;
                pocet_animacii++;

            });
            LeanTween.rotateAroundLocal(hviezda1, Vector3.forward, 360, 0.9f );
            LeanTween.scale(hviezda1, Vector3.one, 0.9f);

        }

        if (hviezda2_ziskana)
        {
            // Same fly-in as star 1, delayed by 0.55 s. This callback raises the pitch by 0.25
            // before playing.
            LeanTween.move(hviezda2, poloha_h2, 0.6f).setDelay(rychlost_spawnu_hviezdy).setOnComplete(()=>{
                _menu.zemetrasenie(0.4f, 0.2f);
                ps.transform.Find("hit01").GetComponent<AudioSource>().pitch += 0.25f;
                ps.zahraj_shot("hit01");
                pocet_animacii++;

            });
            LeanTween.rotateAroundLocal(hviezda2, Vector3.forward, 360, 0.9f).setDelay(rychlost_spawnu_hviezdy);
            LeanTween.scale(hviezda2, Vector3.one, 0.9f).setDelay(rychlost_spawnu_hviezdy);
        }

        if (hviezda3_ziskana)
        {
            // Delayed by 1.1 s. This callback plays at the current pitch and does not change it.
            LeanTween.move(hviezda3, poloha_h3 , 0.6f).setDelay(rychlost_spawnu_hviezdy*2).setOnComplete(()=>{

                _menu.zemetrasenie(0.4f, 0.2f);
                ps.zahraj_shot("hit01");
                pocet_animacii++;
            });

            LeanTween.rotateAroundLocal(hviezda3, Vector3.forward, 360, 0.9f).setDelay(rychlost_spawnu_hviezdy * 2);
            LeanTween.scale(hviezda3, Vector3.one, 0.9f).setDelay(rychlost_spawnu_hviezdy * 2);


        }

        // At this point pocet_animacii still equals pocet_ziskanych_hviezd, because each callback
        // runs only when its tween ends. The test is therefore true here, and counting starts
        // while the stars are still flying in.
        if(pocet_animacii == pocet_ziskanych_hviezd)
        {
            zapni_pocitanie();
        }

        



    }

    /// <summary>
    /// Called when a level is won. It fixes the star results and banner, slides the panel in, then
    /// branches: a normal level saves the score and schedules the stars, while a full-stage part
    /// adds a gem and checks the stage result.
    /// </summary>
    public void well_done_prid () {

        admobdemo.znic_banner();
        // The info button is hidden while the panel is up; info_menu_odid is the code that shows
        // it again.
        info_btn.SetActive(false);
        // This must come first. It sets the star flags and pocet_ziskanych_hviezd that the banner
        // here, zapis_score and hviezdy_prid all read.
        zisti_pocet_ziskanych_hviezd(false);
        well_done.gameObject.SetActive(true);

        print("well_done_prid()................_game.cas_hry: " + _game.cas_hry);

        // len nastavenie textu
        if (pocet_ziskanych_hviezd >= 3 )
        {
            // The banner counts only stars new in this run. Replaying a level whose three stars
            // are all owned gives 0 and shows "you did it!".
            napis_txt.text = "AWESOME!!!";
        }
        if(pocet_ziskanych_hviezd == 2)
        {
            napis_txt.text = "WELL DONE!";
        }
        if (pocet_ziskanych_hviezd == 1)
        {
            napis_txt.text = "GOOD JOB";
        }
        if (pocet_ziskanych_hviezd == 0)
        {
            napis_txt.text = "you did it!";
        }


        // GameObject.Find returns null for a missing object, so this line needs hviezdicky in the
        // scene. The editor_btn lookup below checks for null first.
        GameObject.Find("Canvas/hviezdicky").SetActive(false);

        // editor smazat!
        if (GameObject.Find("Canvas/editor_btn") != null)
        {
            GameObject.Find("Canvas/editor_btn").SetActive(false);
        }

        



        // Slides the panel to x 0 over 0.375 s. The star fly-in is scheduled to begin 0.4 s from
        // now, just after the slide ends.
        LeanTween.moveX(well_done, 0f, 0.375f);

        // Example: game time 12 gives 30 - 12 = 18 bonus units. Game time 35 gives -5, which is
        // clamped to 0.
        cas_anim = time_pre_score - _game.cas_hry;
        if (cas_anim <= 0) {
            cas_anim = 0;
        }
        // Every run starts the count-up at 100, before the bonus is added.
        score_anim = 100;

        // objekty sa nastavia
        time_txt.text = "time bonus: " + cas_anim;
        score_txt.text = "score: " + score_anim;



        // Stars start 0.4 s later, after the panel has slid in. zapis_score runs right away, while
        // cas_anim and score_anim still hold their start values. It also fills akt2, which
        // hviezdy_prid reads, except in test_level.
        if (_menu.whole_stage_level == 0){
            LeanTween.delayedCall(0.4f, () =>
           {
               hviezdy_prid();
           });

            // Here score_anim is 100 and cas_anim holds the full bonus, so the saved score is 100
            // + cas_anim * 100; an 18-unit bonus saves 1900.
            zapis_score();
        }

        else {  // ak je to spravca leveliek

            // Full-stage parts show no score or time, only gems and the goal text.
            time_txt.text = "";
            score_txt.text = "";

            // gems_prid also sets pocitanie_zapnute, so FixedUpdate goes straight to ukaz_buttons.
            gems_prid();

            if(_menu.whole_stage_level == 6)
            {
                // The per-stage arrays are indexed with hrana_levelka / 7 - 1 in integer division,
                // so levels 14 to 20 use index 1. Only part 6 compares the gem total with the
                // stage minimum.
                if (_menu.pocet_gems < _menu.pole_gems_min[(_menu.hrana_levelka / 7) - 1 ])
                {
                    // Failure is appended to the minimum-gems text that gems_prid just wrote.
                    // Success replaces that text instead.
                    ulohy_txt.text += "\n\nYOU DON'T HAVE ENOUGH \nGEMS TO FINISH THE STAGE!";
                    ulohy2_txt.text = ulohy_txt.text;
                    napis_txt.text = "<size=70%>STAGE FAILED";
                }
                else
                {
                    ulohy_txt.text =  "\n\nYOU HAVE ENOUGH GEMS!";
                    ulohy2_txt.text = ulohy_txt.text;
                    napis_txt.text = "<size=70%>STAGE COMPLETED";

                    // A hero unlock is flagged only on success in the last part.
                    novy_hero_odomknuty = true;
                }
            }

        }
    }
    /// <summary>
    /// Counts the gem for the finished part, keeps the stage's best gem count, rewrites the gem and
    /// goal texts, plays the effects and starts the path to the buttons.
    /// </summary>
    void gems_prid() {
        _menu.pocet_gems++;
        // The best count is stored and saved only when it is beaten. Example: a stored best of 4
        // and a current 5 saves 5; a current 4 saves nothing.
        if (_menu.pocet_gems > _menu.pole_gems[(_menu.hrana_levelka / 7) -1 ]) { 
        _menu.pole_gems[(_menu.hrana_levelka / 7) -1 ] = _menu.pocet_gems;
        	_menu.uloz_hru();
		}

        // The counter is shown out of 6 after sprite 4 of the font's sprite asset.
        gems_txt.text = "<sprite=4>"+ _menu.pocet_gems +"/6";
        // The goal text becomes the stage's minimum gem requirement, read from pole_gems_min at
        // the same stage index.
        ulohy_txt.text = "YOU NEED AT LEAST " + _menu.pole_gems_min[(_menu.hrana_levelka / 7) - 1] + " GEMS\n TO FINISH THE STAGE";
        ulohy2_txt.text = ulohy_txt.text;

        gems_txt.transform.Find("particles_gems").GetComponent<ParticleSystem>().Play();
        ps.zahraj_shot("respawn");


        // This sets pocitanie_zapnute, so the next FixedUpdate calls ukaz_buttons for this
        // full-stage part.
        zapni_pocitanie();

    }

	/// <summary>
	/// Writes the run into the save arrays. hrana_levelka is the level played (1-based), and
	/// _menu.levelka is the progress counter this method advances. The saved score is score_anim +
	/// cas_anim * nasobok, using the values well_done_prid set just before.
	/// </summary>
	void zapis_score() {

        // The zero case is only logged. The method goes on, and only the final save call is
        // skipped for it.
        if (_menu.hrana_levelka == 0) {
            Debug.LogError("hru neukladam - hrana levelka je 0!!!!!!!!!!!!!!!!!!");
        }

		// a toto zapise highscore score ak clovek hra staru scenu ....

        int final_score = score_anim + (cas_anim * nasobok);


		// A replay of an earlier level can only raise a record and add stars; progress is left
		// alone.
		if (_menu.hrana_levelka != _menu.levelka) {

            // Runs in test_level save nothing, and akt2 stays "000".
            if (SceneManager.GetActiveScene().name != "test_level")
            {

                // A stored score of 0 is left as it is on a replay. Only a higher score over a
                // nonzero one counts as a record.
                if (_menu.pole_score[_menu.hrana_levelka - 1] != 0 && final_score > _menu.pole_score[_menu.hrana_levelka - 1])
                {
                    _menu.pole_score[_menu.hrana_levelka - 1] = final_score;
                    napis_new_record = true;
                }

                // tu sa namiesto reindzerov vypocita fajn string pre tuto levelku na ukladanie hviezd
                vypocitaj_ulozny_string_hviezd();
            }

		}
			
		// vypocitanie
		if (_menu.hrana_levelka == _menu.levelka) {

            // The newest level: its score is stored outright, the stars are merged, spocitaj_score
            // runs, the counter advances, and the return scene is set to _menu.
            if (SceneManager.GetActiveScene().name != "test_level")
            { 

            // Here levelka equals hrana_levelka, so this is the same slot as hrana_levelka - 1.
            _menu.pole_score[_menu.levelka-1] = final_score;

                // tu sa namiesto reindzerov vypocita fajn string pre tuto levelku na ukladanie hviezd
                vypocitaj_ulozny_string_hviezd();

                // po vypocitani pribudnutie postavicky info o tom
                zisti_noveho_hero();

                // pocitadlo levelky!!
                _menu.levelka = _menu.levelka + 1;


                // a este sa pouzije premenna kam sa ma clovek vratit!!!
                _menu.scena_po_medziscene = "_menu";

            }

		}

		// Caps progress at 70 levels. A counter that reaches 71 after the last level is set back
		// to 70.
		if (_menu.levelka > 70) {
			print ("<color=red>max pocet leveliek prekroceny</color>");
            _menu.levelka = 70;
		}

		// A single save after all array changes, for any nonzero level outside test_level.
		if (_menu.hrana_levelka != 0) {

            if (SceneManager.GetActiveScene().name != "test_level")
            {
                _menu.uloz_hru();
            }
				
		} 

	}

    /// <summary>
    /// Merges this run's star flags into the level's saved string of three "0"/"1" digits, one per
    /// goal. It also records the old string in akt2 for hviezdy_prid.
    /// </summary>
    void vypocitaj_ulozny_string_hviezd()
    {

        // Substring at positions 0, 1 and 2 requires the stored string to be at least three
        // characters long.
        string akt = _menu.pole_hviezdy[_menu.hrana_levelka-1];
        // akt2 keeps the string from before the merge, so hviezdy_prid shows only the earlier
        // stars as already owned.
        akt2 = akt;

        // ak je bolo dosiahnute viac hviezd
        string nov = "";

        // prva hviezda
        if(hviezda1_ziskana && akt.Substring(0, 1) == "0" || akt.Substring(0, 1) == "1")
        {
            // && binds tighter than ||, so the digit becomes "1" if it already was "1" or the star
            // was won now. Example: saved "100" with star 2 won gives "110". A star once saved is
            // never removed.
            nov += "1";
        }
        else{  nov += "0";}

        // druha hviezda
        if (hviezda2_ziskana && akt.Substring(1, 1) == "0" || akt.Substring(1, 1) == "1")
        {
            // Same rule for the second digit: it is kept as "1" or raised from "0" by
            // hviezda2_ziskana.
            nov += "1";
        }
        else { nov += "0"; }

        // tretia hviezda
        if (hviezda3_ziskana && akt.Substring(2, 1) == "0" || akt.Substring(2, 1) == "1")
        {
            // Same rule for the third digit. The three results are joined in order into the new
            // string.
            nov += "1";
        }
        else { nov += "0"; }

        // uloz zapisany text
        _menu.pole_hviezdy[_menu.hrana_levelka - 1] = nov;

    }

    /// <summary>
    /// Only forwards to _menu.spocitaj_score. It is called just when the newest level is completed.
    /// </summary>
    void zisti_noveho_hero() {
        _menu.spocitaj_score();
    }

    /// <summary>
    /// On its own this only sets the flag; the actual work happens in the next FixedUpdate.
    /// </summary>
    void zapni_pocitanie(){
        pocitanie_zapnute = true;
    }

    /// <summary>
    /// Menus are shown by snapping them to x 0 and hidden by moving them to x -6000, both with zero
    /// duration. This one does nothing in test_level.
    /// </summary>
    public void rating_menu1_prid(){

        if (SceneManager.GetActiveScene().name == "test_level")
        {
            return;
        }

        LeanTween.moveX(rating_menu1, 0f, 0);
    }

    public void rating_menu1_odid()
    {
        LeanTween.moveX(rating_menu1, -6000f, 0);
    }

    /// <summary>
    /// The second menu replaces the first; no transition is played between them.
    /// </summary>
    public void rating_menu2_prid(){
        rating_menu1_odid();
        LeanTween.moveX(rating_menu2, 0f, 0);
    }

    public void rating_menu2_odid()
    {
        LeanTween.moveX(rating_menu2, -6000f, 0);
    }


    /// <summary>
    /// Storing "rating", with any value, stops ukaz_buttons from offering the prompt again, since
    /// the check uses HasKey.
    /// </summary>
    public void rating_menu1_no_click()
    {
        PlayerPrefs.SetInt("rating", 1);
        PlayerPrefs.Save();

        rating_menu1_odid();
    }

    /// <summary>
    /// Same effect as the first menu's no button, for the second menu.
    /// </summary>
    public void rating_menu2_never_click()
    {
        PlayerPrefs.SetInt("rating", 1);
        PlayerPrefs.Save();

        rating_menu2_odid();
    }

    /// <summary>
    /// Marks the app as rated, hides the first menu and opens the store page. The page is built
    /// from the app's own identifier.
    /// </summary>
    public void chod_na_google_play() {

        // toto bude logicky zapisovat ze could_u menu sa  nema nikdy viac ukazovat
        PlayerPrefs.SetInt("rating", 1);
        PlayerPrefs.Save();

        rating_menu1_odid();

        // The identifier comes from the build settings through Application.identifier.
        string link = "market://details?id=" + Application.identifier;
        print("link: " + link);
        Application.OpenURL(link);

    }


    public void info_menu_prid() {

        // The flag is set before the test_level return, so it is true even when the menu is not
        // moved.
        info_menu_vybehnute = true;

        if (SceneManager.GetActiveScene().name == "test_level")
        {
            return;
        }

        // Only refreshes the goal text. With iba_info_menu true, each level block returns before
        // touching the star flags.
        zisti_pocet_ziskanych_hviezd(true);

        LeanTween.moveX(info_menu, 0f, 0);

        // The button is hidden while the menu is open; info_menu_odid shows it again.
        info_btn.SetActive(false);


    }

    public void info_menu_odid () {
        info_menu_vybehnute = false;
        // The menu is moved off screen to x -6000 at once.
        LeanTween.moveX(info_menu, -6000f, 0);

        info_btn.SetActive(true);

    }

    public void iba_vypis_info_menu() { // aby vedelo stense pismo po restarte levelu
        // Passing true rewrites ulohy_txt and ulohy2_txt for the current level and leaves the
        // flags as they are.
        zisti_pocet_ziskanych_hviezd(true);

    }

    void zisti_pocet_ziskanych_hviezd(bool iba_info_menu)
    {

        // Without a level number there is no save slot, so nothing changes: text and flags keep
        // their old values.
        if (_menu.hrana_levelka == 0)
        {
            return;
        }
        // zober zaciatocny stav 
        string akt = _menu.pole_hviezdy[_menu.hrana_levelka - 1];
        // ppp (sub-level) and the scene-derived stage pick one block below. The blocks cover
        // stages 1 to 10 and sub-levels 1 to 6, and the "Level" number in their comments is (stage
        // - 1) * 6 + sub-level; for example stage 2, sub-level 1 is Level 7.
        int aktualna_levelka = vytvor_panka_skript.ppp;
        // Only stage values 1 to 10 are matched below.
        int podla_scen = _moje.levelka_podla_sceny();

        // tuna HRANATE ZMENY ULOH TOHO HRNCA!


        // LEVEL 1

        if (podla_scen == 1 && aktualna_levelka == 1)
        {
            // Each block writes the same three goals to ulohy_txt and ulohy2_txt, with sprites 10,
            // 11 and 12 for goals 1 to 3. Then, unless only the text is wanted, it sets a flag for
            // each goal met whose saved digit is "0".
            string ph1 = "get the star";
            string ph2 = "don't touch the rock";
            string ph3 = "walk under the rock twice";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }


            // The first star needs pocet_hviezd of at least 1 and an unowned first digit.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // "don't touch" goals test doslo_ku_dotyku == 0; "touch" and "get" goals test == 1 on
            // the same static counter.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "twice" passing goals read the prebehnutie_vykonane flag of prebehavac_skript.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(2, 1) == "0") { hviezda3_ziskana = true; }
        }

        //===================================

        // Level 2

        if (podla_scen == 1 && aktualna_levelka == 2)
        {

            // Level 2: here goal 1 uses the "don't touch" form of the touch counter.
            string ph1 = "do not touch the apple";
            string ph2 = "jump twice";
            string ph3 = "stand in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            // The jump goal needs at least two jumps; more also pass.
            if (move_controller_script.pocet_skokov >= 2 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "stand in finish" tests cupenie == 0; "crouch in finish" tests cupenie == 1, as in
            // Level 4.
            if (move_controller_script.cupenie == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========================

        // LEVEL 3

        if (podla_scen == 1 && aktualna_levelka == 3)
        {

            string ph1 = "touch the box";
            string ph2 = "get the star";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // "touch the box" is met when the touch counter equals exactly 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (pocet_hviezd >= 1 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // "jump over finish flag" goals test cas_po_skoku < 2, so a value of 2 or more fails.
            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }


        }

        //======================

        // Level 4

        if (podla_scen == 1 && aktualna_levelka == 4)
        {

            // Level 4: time goals compare the game time with the number in the text.
            string ph1 = "get to the finish in 12 seconds";
            string ph2 = "do not touch the trash can";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // The time test is inclusive: a game time of 12 meets "in 12 seconds", and 13 does
            // not.
            if (_game.cas_hry <= 12 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            // The second touch counter, predmet_dotknuty_skript2, is used when a level has a
            // separate object to avoid.
            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // cupenie == 1 is the crouch form of the finish goal.
            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //============================

        // Level 5

        if (podla_scen == 1 && aktualna_levelka == 5)
        {

            string ph1 = "get the star";
            string ph2 = "jump over the chainsaw twice";
            string ph3 = "don't touch the box";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 5 combines the star, pass and no-touch checks on separate counters.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //========================

        // Level 6

        if (podla_scen == 1 && aktualna_levelka == 6)
        {
            // Level 6: goals 2 and 3 use different touch counters, the second counter for the
            // barrel and the first for the pear.
            string ph1 = "blow up the barrel";
            string ph2 = "do not touch the barrel";
            string ph3 = "get the pear";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // "blow up" goals need pocet_vybuchov of at least 1.
            if (move_controller_script.pocet_vybuchov >= 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // The pear goal is met when the first touch counter equals exactly 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========================

        // Level 7

    if(    podla_scen == 2 && aktualna_levelka == 1)
        {

            string ph1 = "avoid the arrow";
            string ph2 = "get  the apple";
            // Level 7 is the first block for stage 2, sub-level 1.
            string ph3 = "get in the finish in 10 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // "avoid the arrow" is met only when pocet_sipov is 0.
            if (flusatko_skript.pocet_sipov == 0 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // 10 is the time limit here, inclusive as in the other time goals.
            if (_game.cas_hry <= 10 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }

        }


        //============================

        // Level 8

        if (podla_scen == 2 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "stand in finish";
            string ph3 = "touch the cannon ball";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 8 uses the standing form of the finish goal (cupenie == 0).
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (move_controller_script.cupenie == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "touch the cannon ball" is met when the first touch counter equals 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }


        }

        //============================

        // Level 9

        if (podla_scen == 2 && aktualna_levelka == 3)
        {

            string ph1 = "get the star";
            string ph2 = "do not touch upper barrel";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 9 pairs the first touch counter with "do not touch upper barrel".
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========

        // Level 10

        if (podla_scen == 2 && aktualna_levelka == 4)
        {
            string ph1 = "do not touch the trash can";
            // Level 10: "injured" goals are met when at least one arrow hit (pocet_sipov > 0), the
            // opposite of "avoid".
            string ph2 = "get to the finish injured";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            // > 0 and the >= 1 used in Levels 14 and 25 accept the same integer values.
            if (flusatko_skript.pocet_sipov > 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // The finish-flag jump again uses cas_po_skoku < 2.
            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        // Level 11

        if (podla_scen == 2 && aktualna_levelka == 5)
        {

            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "get 3 stars";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 11 ties all three stars to pocet_hviezd. Example: pocet_hviezd 2 meets goals 1
            // and 2; goal 3 needs 3.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            if (pocet_hviezd >= 3 && akt.Substring(2, 1) == "0") { hviezda3_ziskana = true; }
        }

        //=========================

        // Level 12

        if (podla_scen == 2 && aktualna_levelka == 6)
        {


            string ph1 = "get the star";
            string ph2 = "do not touch the rock";
            string ph3 = "get to the finish in 15 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 12 mixes the star count, the no-touch check and a 15-unit time limit.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // A game time of 15 still meets "in 15 seconds".
            if (_game.cas_hry <= 15 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=================

        // Level 13

        if (podla_scen == 3 && aktualna_levelka == 1)
        {


            string ph1 = "get the star";
            string ph2 = "do not touch the box";
            string ph3 = "get to the finish in 12 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 13 uses a 12-unit limit for its third goal.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (_game.cas_hry <= 12 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========

        // Level 14

        if (podla_scen == 3 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "get to the finish injured";
            string ph3 = "bring the chair to the finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 14: the chair goal reads predmet_v_cieli.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (flusatko_skript.pocet_sipov >= 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "bring ... to the finish" goals test the predmet_v_cieli flag of
            // predmet_dotknuty_skript.
            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=============

        // level 15

        if (podla_scen == 3 && aktualna_levelka == 3)
        {


            string ph1 = "do not touch the trash can";
            string ph2 = "jump over the trash can twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 15 pairs a no-touch goal with a pass goal and a crouch goal.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========================

        // Level 16

        if (podla_scen == 3 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "jump over the bomb twice";
            string ph3 = "blow up the bomb";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 16: goal 3 uses the explosion counter.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // One explosion is enough for "blow up the bomb".
            if (move_controller_script.pocet_vybuchov >= 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===================

        // Level 17

        if (podla_scen == 3 && aktualna_levelka == 5)
        {

            string ph1 = "get the cherry";
            string ph2 = "get 2 cherries";
            string ph3 = "jump over the finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 17 reads "get the cherry" from the first touch counter and "get 2 cherries"
            // from the second, each needing exactly 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }

        }

        //==============

        // Level 18

        if (podla_scen == 3 && aktualna_levelka == 6)
        {
            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "get to the finish in 8 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 18: the first two goals use star thresholds 1 and 2.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // 8 is the shortest time limit among these blocks.
            if (_game.cas_hry <= 8 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=====================

        // Level 19

        if (podla_scen == 4 && aktualna_levelka == 1)
        {


            string ph1 = "get the star";
            string ph2 = "jump over saw twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 19 follows the star, pass and crouch pattern.
            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==============

        // Level 20

        if (podla_scen == 4 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "don't break the bottle";
            string ph3 = "jump over the finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // "don't break the bottle" is met only when pocet_rozbiti is 0.
            if (move_controller_script.pocet_rozbiti == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        // Level 21

        if (podla_scen == 4 && aktualna_levelka == 3)
        {


            string ph1 = "get the banana";
            string ph2 = "don't touch the barel";
            string ph3 = "stand in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 21: "get the banana" uses the first touch counter and "don't touch the barel"
            // the second.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Standing in the finish is cupenie == 0.
            if (move_controller_script.cupenie == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        // Level 22

        if (podla_scen == 4 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "jump over second hole twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 22: the hole-jump goal reads the shared pass flag.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=======================

        // Level 23

        if (podla_scen == 4 && aktualna_levelka == 5)
        {


            string ph1 = "get the star";
            string ph2 = "don't touch the box";
            string ph3 = "get the box to the finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 23: goals 2 and 3 both read predmet_dotknuty_skript, one its touch counter and
            // the other predmet_v_cieli.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===========================

        // Level 24

        if (podla_scen == 4 && aktualna_levelka == 6)
        {
            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 24: the second star needs pocet_hviezd of at least 2.
            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===========================

        // Level 25

        if (podla_scen == 5 && aktualna_levelka == 1)
        {

            string ph1 = "get the star";
            string ph2 = "don't touch the box";
            string ph3 = "get to the finish injured by arrow";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 25: "injured by arrow" needs at least one arrow hit.
            if (flusatko_skript.pocet_sipov >= 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=============

        // Level 26

        if (podla_scen == 5 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "don't break the bottle";
            string ph3 = "jump over the finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 26 uses the same goal checks as Level 20.
            if (move_controller_script.pocet_rozbiti == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==============

        // Level 27
        if (podla_scen == 5 && aktualna_levelka == 3)
        {

            string ph1 = "get the star";
            string ph2 = "jump over the ball twice ";
            string ph3 = "don't touch the ball";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 27: "don't touch the ball" is goal 3 here, read from the first touch counter.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==================

        // Level 28


        if (podla_scen == 5 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "get the ball to the finish";
            string ph3 = "get to the finish in 12 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 28: the ball goal reads predmet_v_cieli.
            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // 12 is the time limit, inclusive.
            if (_game.cas_hry <= 12 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=================

        // Level 29

        if (podla_scen == 5 && aktualna_levelka == 5)
        {

            string ph1 = "get the star";
            string ph2 = "touch the cart";
            string ph3 = "break the bottle";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 29: "touch the cart" is met when the first touch counter equals 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "break the bottle" needs at least one break, the opposite of the == 0 goals.
            if (move_controller_script.pocet_rozbiti >= 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        // Level 30

        if (podla_scen == 5 && aktualna_levelka == 6)
        {
            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "don't touch the box";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 30: the third goal switches from stars to the first touch counter.
            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==================

        // Level 31

        if (podla_scen == 6 && aktualna_levelka == 1)
        {

            string ph1 = "don't touch the red box";
            string ph2 = "don't touch the blue box";
            string ph3 = "walk under the spikes twice";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 31: the red box uses the first touch counter and the blue box the second; both
            // must stay at 0.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==============

        // Level 32

        if (podla_scen == 6 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "don't break the bottle";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 32: the no-break goal, then the crouch goal.
            if (move_controller_script.pocet_rozbiti == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //======================

        // Level 33

        if (podla_scen == 6 && aktualna_levelka == 3)
        {


            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "jump only twice (or less)";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // "jump only twice (or less)" accepts 0, 1 or 2 jumps.
            if (move_controller_script.pocet_skokov <= 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }
        //==========

        // Level 34

        if (podla_scen == 6 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "walk over the hole twice";
            // The goal text carries a line break and leading spaces so its second line lines up
            // under the first.
            string ph3 = "get to the finish with \n      no arrows in the body";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "no arrows in the body" is met only when pocet_sipov is 0.
            if (flusatko_skript.pocet_sipov == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==========

        // Level 35

        if (podla_scen == 6 && aktualna_levelka == 5)
        {
            string ph1 = "get the star";
            string ph2 = "don't touch the bottle";
            string ph3 = "stand in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 35 uses the standing form of the finish goal.
            if (move_controller_script.cupenie == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===================

        // Level 36

        if (podla_scen == 6 && aktualna_levelka == 6)
        {


            string ph1 = "get the apple";
            string ph2 = "get the pear";
            string ph3 = "do not touch the box";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // A third touch counter, predmet_dotknuty_skript3, covers the box, while the first two
            // cover the apple and the pear.
            if (predmet_dotknuty_skript3.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===================

        // Level 37

        if (podla_scen == 7 && aktualna_levelka == 1)
        {

            string ph1 = "get the star";
            string ph2 = "blow up the barels";
            string ph3 = "get the ball to the finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 37 needs at least three explosions for the barrels goal.
            if (move_controller_script.pocet_vybuchov >= 3 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=============


        // Level 38
        if (podla_scen == 7 && aktualna_levelka == 2)
        {

            string ph1 = "get the star";
            string ph2 = "jump over the first chainsaw twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 38: the chainsaw goal reads the shared pass flag.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=================

        // Level 39

        if (podla_scen == 7 && aktualna_levelka == 3)
        {
            string ph1 = "get the star";
            string ph2 = "get 2 stars";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 39: stars 1 and 2 come from pocet_hviezd of at least 1 and 2.
            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        //Level 40


        if (podla_scen == 7 && aktualna_levelka == 4)
        {

            string ph1 = "get the star";
            string ph2 = "jump over twice";
            string ph3 = "don't touch the trash can";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 40: the trash-can goal needs the first touch counter at 0.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=====================

        // Level 41

        if (podla_scen == 7 && aktualna_levelka == 5)
        {

            string ph1 = "get the star";
            string ph2 = "get to the finish in 15 seconds";
            string ph3 = "get the banana";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 41 puts the time goal second; 15 is inclusive.
            if (_game.cas_hry <= 15 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // "get the banana" is met when the first touch counter equals 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=================

        // Level 42

        if (podla_scen == 7 && aktualna_levelka == 6)
        {

            string ph1 = "get the star";
            string ph2 = "don't touch the ceiling";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 42 reads "don't touch the ceiling" from the first touch counter.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=====================

        // Level 43

        if (podla_scen == 8 && aktualna_levelka == 1)
        {

            string ph1 = "get the star";
            string ph2 = "walk under the shoe twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 43: the shoe goal uses the pass flag.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===================

        // Level 44

        if (podla_scen == 8 && aktualna_levelka == 2)
        {

            string ph1 = "get the apple";
            string ph2 = "don't touch the box";
            string ph3 = "get to the finish in 12 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 44: the apple uses the first touch counter (== 1) and the box the second (==
            // 0).
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (_game.cas_hry <= 12 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=================

        // Level 45

        if (podla_scen == 8 && aktualna_levelka == 3)
        {

            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "get 3 stars";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // Level 45: all three stars need pocet_hviezd of at least 3.
            if (pocet_hviezd >= 3 && akt.Substring(2, 1) == "0") { hviezda3_ziskana = true; }
        }

        //============

        // Level 46

        if (podla_scen == 8 && aktualna_levelka == 4)
        {

            string ph1 = "blow up the bombs";
            string ph2 = "get the star";
            string ph3 = "jump over the finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 46: one explosion meets "blow up the bombs".
            if (move_controller_script.pocet_vybuchov >= 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (pocet_hviezd >= 1 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }
        //====================

        // Level 47

        if (podla_scen == 8 && aktualna_levelka == 5)
        {

            string ph1 = "get the banana";
            string ph2 = "break all bottles";
            string ph3 = "get the banana to the finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            // Level 47: "break all bottles" needs at least three breaks.
            if (move_controller_script.pocet_rozbiti >= 3 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // The banana-to-finish goal reads predmet_v_cieli, while goal 1 reads the touch
            // counter of the same class.
            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==================

        // Level 48
        if (podla_scen == 8 && aktualna_levelka == 6)
        {

            string ph1 = "get the star";
            string ph2 = "get the box to the finish";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 48: the box-to-finish goal, then the crouch goal.
            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=====================

        // Level 49

        if (podla_scen == 9 && aktualna_levelka == 1)
        {

            string ph1 = "get the star";
            string ph2 = "jump over the mine twice";
            string ph3 = "make the mine blow up";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 49: one explosion meets "make the mine blow up".
            if (move_controller_script.pocet_vybuchov >= 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //============

        // Level 50

        if (podla_scen == 9 && aktualna_levelka == 2)
        {
            string ph1 = "get the star";
            string ph2 = "walk under twice";
            string ph3 = "crouch in finish";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 50: crouching in the finish is cupenie == 1.
            if (move_controller_script.cupenie == 1 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=======================

        // Level 51

        if (podla_scen == 9 && aktualna_levelka == 3)
        {

            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "don't touch the apple";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // Level 51: the third goal uses the first touch counter at 0.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //=============

        // Level 52


        if (podla_scen == 9 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "make the mines blow up";
            string ph3 = "don't touch the box";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 52: the mines goal needs at least one explosion.
            if (move_controller_script.pocet_vybuchov >= 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //======================

        // Level 53

        if (podla_scen == 9 && aktualna_levelka == 5)
        {

            string ph1 = "get the star";
            string ph2 = "get to the finish in 15 seconds";
            string ph3 = "jump over finish flag";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 53: 15 is the time limit, inclusive.
            if (_game.cas_hry <= 15 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (move_controller_script.cas_po_skoku < 2 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===========================

        // Level 54

        if (podla_scen == 9 && aktualna_levelka == 6)
        {
            string ph1 = "get the star";
            string ph2 = "don't break the bottle";
            string ph3 = "don't touch banana";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 54 combines the no-break goal with a no-touch goal.
            if (move_controller_script.pocet_rozbiti == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //================

        // Level 55

        if (podla_scen == 10 && aktualna_levelka == 1)
        {

            string ph1 = "get 1 star";
            string ph2 = "get 2 stars";
            string ph3 = "don't touch the can";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (pocet_hviezd >= 2 && akt.Substring(1, 1) == "0") { hviezda2_ziskana = true; }

            // Level 55: "don't touch the can" reads the first touch counter.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===========

        // Level 56

        if (podla_scen == 10 && aktualna_levelka == 2)
        {

            string ph1 = "get 1 star";
            string ph2 = "jump over the saw twice";
            string ph3 = "get to the finish in 10 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 56: 10 is the time limit, inclusive.
            if (_game.cas_hry <= 10 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===============

        // Level 57

        if (podla_scen == 10 && aktualna_levelka == 3)
        {

            string ph1 = "get the star";
            string ph2 = "don't touch the glove";
            string ph3 = "walk under the gloves twice";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 57: the pass goal is third here.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //===============

        // Level 58

        if (podla_scen == 10 && aktualna_levelka == 4)
        {
            string ph1 = "get the star";
            string ph2 = "don't touch the barel";
            string ph3 = "get to the finish without \n      arrow in your body";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            if (predmet_dotknuty_skript.doslo_ku_dotyku == 0 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // Level 58: "without arrow in your body" needs pocet_sipov at 0.
            if (flusatko_skript.pocet_sipov == 0 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }

        //==============

        // Level 59

        if (podla_scen == 10 && aktualna_levelka == 5)
        {

            string ph1 = "get the star";
            string ph2 = "bring the chair into the finish";
            string ph3 = "get to the finish in 10 seconds";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            if (pocet_hviezd >= 1 && akt.Substring(0, 1) == "0") { hviezda1_ziskana = true; }

            // Level 59: the chair goal reads predmet_v_cieli, then comes a 10-unit time goal.
            if (predmet_dotknuty_skript.predmet_v_cieli && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            if (_game.cas_hry <= 10 && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;

            }


        }

        //=================

        // Level 60

        if (podla_scen == 10 && aktualna_levelka == 6)
        {
            string ph1 = "get the apple";
            string ph2 = "get the pear";
            string ph3 = "jump over mine twice";
            ulohy_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            ulohy2_txt.text = "<sprite=10> " + ph1 + "\n<sprite=11> " + ph2 + "\n<sprite=12> " + ph3;
            if (iba_info_menu)
            {
                return;
            }

            // Level 60: the apple uses the first touch counter and the pear the second, each
            // needing exactly 1.
            if (predmet_dotknuty_skript.doslo_ku_dotyku == 1 && akt.Substring(0, 1) == "0")
            {
                hviezda1_ziskana = true;
            }

            if (predmet_dotknuty_skript2.doslo_ku_dotyku == 1 && akt.Substring(1, 1) == "0")
            {
                hviezda2_ziskana = true;
            }

            // The mine-jump goal reads the shared pass flag.
            if (prebehavac_skript.prebehnutie_vykonane && akt.Substring(2, 1) == "0")
            {
                hviezda3_ziskana = true;
            }
        }


        // With iba_info_menu true, this point is reached only when no block matched the stage and
        // sub-level. The message is printed and the count below still runs.
        if (iba_info_menu)
        {
            print("<color=red>POZOR!!!!! chyba- sem sa nemal program dostat!!!</color>");
        }


        // The count is rebuilt from zero on each call. A flag counts only while its saved digit is
        // "0"; for example, flags 1 and 3 set on "000" give 2.
        pocet_ziskanych_hviezd = 0;
        if (hviezda1_ziskana && akt.Substring(0, 1) == "0") { pocet_ziskanych_hviezd++; }
        if (hviezda2_ziskana && akt.Substring(1, 1) == "0") { pocet_ziskanych_hviezd++; }
        if (hviezda3_ziskana && akt.Substring(2, 1) == "0") { pocet_ziskanych_hviezd++; }

    }
}
