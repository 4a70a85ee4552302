/*
 * Runs one level scene. On start it looks up its UI objects, fades out a cover panel, fills in the
 * level and lives labels, and preloads a fresh copy of the same scene with activation held back.
 * The timer counts until one of two static flags marks a win or a fail. zavolaj_well_done and
 * failed_prid each set their flag at most once per load and report the result to Facebook and
 * AppsFlyer. Restart and continue reuse the preloaded copy through aktivuj_tuto_scenu, while other
 * destinations go through "_scene_medzi" after setting _menu.scena_po_medziscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using Facebook.Unity;

public class _game : MonoBehaviour {
  PlaySound ps;
  RectTransform zakrytie, options_menu, options_poz, failed;
  /// <summary>
  /// Static, so it survives a scene reload and Start must reset it; while true it stops the timer
  /// and blocks any further win or fail.
  /// </summary>
  public static bool failed_vybehlo;
  /// <summary>
  /// Whole seconds of play shown by the timer, as computed in FixedUpdate.
  /// </summary>
  public static int cas_hry;
  TextMeshProUGUI time_txt, level_txt, napoveda_txt;
  /// <summary>
  /// Whether the pause menu is showing; Escape or P toggles it.
  /// </summary>
  bool options_menu_prislo;
  TextMeshProUGUI zivoty_txt;
  Transform prvky;

  void Start(){
    cas_hry = 0;
    prvky = GameObject.Find("prvky").transform;
    _menu.ukaz_hned_levelky = true;
    // Both flags are static and keep their values across a reload, so they are cleared here before
    // the timer starts.
    well_done_vybehlo = failed_vybehlo = false;
    ps = GameObject.Find("Canvas/gramec").GetComponent<PlaySound>();

    options_menu = GameObject.Find("options_menu").GetComponent<RectTransform>();
    options_poz = GameObject.Find("options_pozadie").GetComponent<RectTransform>();
    failed = GameObject.Find("Canvas/failed").GetComponent<RectTransform>();
    time_txt = GameObject.Find("Canvas/time_txt").GetComponent<TextMeshProUGUI>();
    level_txt = GameObject.Find("Canvas/level_txt").GetComponent<TextMeshProUGUI>();
    napoveda_txt = GameObject.Find("Canvas/napoveda_txt").GetComponent<TextMeshProUGUI>();
    // The label shows the scene level and sublevel, e.g. scene level 3 with ppp 2 gives "level
    // 3-2"; a non-zero whole_stage_level gives "FULL STAGE 3" instead.
    if(_menu.whole_stage_level == 0){
      level_txt.text = "level "+_moje.levelka_podla_sceny()+"-"+vytvor_panka_skript.ppp;
    }
    if(_menu.whole_stage_level != 0){
      level_txt.text = "FULL STAGE "+_moje.levelka_podla_sceny();
    }

    //zakrytie
    zakrytie = GameObject.Find("Canvas_zakrytie").transform.Find("zakrytie").GetComponent<RectTransform>();
    zakrytie.gameObject.SetActive(true);
    // A zero-duration tween makes the cover fully opaque at once, and its completion starts the
    // level melody.
    LeanTween.alpha(zakrytie , 1, 0).setOnComplete(()=>{
      zahraj_melodiu2();
    });
    // The cover starts fading after 1 s in the "test_level" scene and after 0.2 s otherwise.
    float delay_rozblik__moze_este_odstranim = 0.2f;
    if(SceneManager.GetActiveScene().name == "test_level"){
      delay_rozblik__moze_este_odstranim = 1f;
    }
    // After a 2 s fade the cover and the options menu are hidden, and the banner is shown only
    // once _menu.levelka is above 3.
    LeanTween.alpha(zakrytie , 0, 2).setDelay(delay_rozblik__moze_este_odstranim).setOnComplete(()=>{
      zakrytie.gameObject.SetActive(false);
      options_menu.gameObject.SetActive(false);

      if(_menu.levelka>3){
        admobdemo.ukaz_banner();
      }
    });

    zivoty_txt = GameObject.Find("Canvas/zivoty_txt").GetComponent<TextMeshProUGUI>();
    // With the "no_ads" key stored, two sprites replace the lives count.
    if(!PlayerPrefs.HasKey("no_ads")){
      zivoty_txt.text = "<sprite=3>"+_menu.zivoty;
    }else{
      zivoty_txt.text = "<sprite=3><sprite=2>";
    }

    // Preloading starts now so that restart and continue can swap in the new copy without waiting.
    nacitaj_tuto_scenu();
  }
  
  void FixedUpdate(){
    if(!well_done_vybehlo && !failed_vybehlo){
      // Time.timeSinceLevelLoad is scaled time, so dividing by the scale gives real seconds: at
      // 1.8, 18 scaled seconds show as 10. At a scale of 0, FixedUpdate is not called, so this
      // never divides by zero.
      cas_hry = (int)(Time.timeSinceLevelLoad / Time.timeScale);
      string cas_konverzia = cas_hry.ToString();
      time_txt.text = "time: "+cas_konverzia;
    }
  }

  void Update(){
    // The second check excludes a win, so one press never triggers both branches. After a fail, a
    // sublevel restarts, while a full stage goes through continue_btn_click.
    if( Input.GetKeyDown(KeyCode.Space) ){
      if(well_done_vybehlo){
        continue_btn_click();
      }
      if(failed_vybehlo && !well_done_vybehlo){
        if(_menu.whole_stage_level == 0){
          restart_btn_click();
        }else{
          continue_btn_click();
        }
      }
    }  
    
    if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P)){
      if(!options_menu_prislo){
        options_menu_prid();
      }else{
        options_menu_odid();
      }
    }

    if( Input.GetKeyDown(KeyCode.R) ){
      restart_btn_click();
    }

  }

  static public bool well_done_vybehlo = false;
  
  /// <summary>
  /// Ignored after a fail or an earlier win. The analytics events are sent before the flag is set.
  /// </summary>
  public void zavolaj_well_done(){

    if(well_done_vybehlo || failed_vybehlo){
      return;
    }

    FB_level_completed(_moje.levelka_podla_sceny(), vytvor_panka_skript.ppp, _menu.is_whole_stage());
    appsflyer_level_completed(_moje.levelka_podla_sceny(), vytvor_panka_skript.ppp, _menu.is_whole_stage());

    well_done_vybehlo = true;
    time_txt.gameObject.SetActive(false);
    ps.zahraj_shot("svih3");
    ps.zahraj_shot("potlesk1");
    _menu.zemetrasenie(0.4f,0.12f);
    // One second later the level melody stops and the win melody starts.
    LeanTween.delayedCall(1, ()=>{
      ps.zastav("melodia2");
      zahraj_melodiu3();
    });

    GameObject.Find("Canvas").transform.Find("well_done").GetComponent<well_done_skript>().well_done_prid();

    // Lives are refilled only when hrana_levelka equals levelka minus one and ads are enabled.
    if(_menu.hrana_levelka == _menu.levelka-1 && !PlayerPrefs.HasKey("no_ads")){
      dopln_zivoty();
      LeanTween.delayedCall(3f,()=>{
      });
    }

  }

  /// <summary>
  /// Indexed by levelka minus one, so levelka 1 reads zivoty_max[0]; levelka must be at least 1.
  /// The refill is saved immediately.
  /// </summary>
  static public void dopln_zivoty(){
    _menu.zivoty = _menu.zivoty_max[ _menu.levelka-1 ];
    _menu.uloz_hru();
  }

  public void options_menu_prid(){
    options_menu_prislo = true;
    options_menu.gameObject.SetActive(true);
    // The two zero-duration tweens leave the backdrop at half alpha at once.
    LeanTween.alpha(options_poz , 0, 0);
    LeanTween.alpha(options_poz , 0.5f, 0);
    LeanTween.moveX(options_menu , 0, 0);

    // Disables the win and fail buttons so they cannot be pressed behind the pause menu. Play then
    // freezes.
    buttony_aktivne(false);

    zastav_hru();
  }

  public void options_menu_odid(){
    options_menu_prislo = false;
    // The menu is moved off-screen to x -1600 before it is hidden, ready for the next instant
    // slide-in.
    LeanTween.moveX(options_menu , -1600, 0);
    options_menu.gameObject.SetActive(false);
    buttony_aktivne(true);
    spusti_hru();
  }

  /// <summary>
  /// GameObject.Find only returns active objects, so a win or fail panel that is not showing is
  /// skipped.
  /// </summary>
  public void buttony_aktivne(bool pravda){
    if(GameObject.Find("well_done") != null && GameObject.Find("well_done").transform.Find("buttons") != null   ){
      GameObject.Find("well_done").transform.Find("buttons").gameObject.SetActive(pravda);
    }
    if(GameObject.Find("failed") != null && GameObject.Find("failed").transform.Find("buttons") != null   ){
      GameObject.Find("failed").transform.Find("buttons").gameObject.SetActive(pravda);
    }
  }

  static public void zastav_hru(){
    // A time scale of 0 freezes scaled time and physics, and the listener volume mutes all audio.
    Time.timeScale = 0;
    AudioListener.volume = 0;
  }

  static public void spusti_hru(){
    // Play resumes at 1.8 rather than 1, the speed this scene runs at whenever it is not paused.
    Time.timeScale = 1.8f;
    AudioListener.volume = 1;
  }

  public void failed_prid(){

    // Like a win, a fail comes only once, and never after a win.
    if(well_done_vybehlo || failed_vybehlo){
      return;
    }

    FB_level_failed(_moje.levelka_podla_sceny(), vytvor_panka_skript.ppp, _menu.is_whole_stage());
    appsflyer_level_failed(_moje.levelka_podla_sceny(), vytvor_panka_skript.ppp, _menu.is_whole_stage());

    // Closes the info menu on the win panel before the fail panel appears.
    GameObject.Find("Canvas").transform.Find("well_done").GetComponent<well_done_skript>().info_menu_odid();
    // In sublevel mode the second continue button is hidden and the buttons move to x 90. Both
    // modes set y to -377.
    if(_menu.whole_stage_level == 0){
        failed.Find("buttons/continue_btn2").gameObject.SetActive(false);
       LeanTween.moveX(failed.Find("buttons").GetComponent<RectTransform>(), 90, 0);
    }
    LeanTween.moveY(failed.Find("buttons").GetComponent<RectTransform>(), -377, 0);

    if(GameObject.Find("Canvas/editor_btn")!=null){
      GameObject.Find("Canvas/editor_btn").SetActive(false);
    }

    // Over 2 s the camera eases its offset to 0.2 units up and its velkost to 5.
    Awesome2DCamera awe = Camera.main.GetComponent<Awesome2DCamera>();
    LeanTween.value(gameObject , awe.offset , Vector3.up*0.2f , 2).setOnUpdate((Vector3 vec_val)=>{awe.offset = vec_val;});
    LeanTween.value(gameObject , awe.velkost , 5 , 2).setOnUpdate((float val)=>{awe.velkost = val;});

    // The game is saved only when hrana_levelka is non-zero.
    if(_menu.hrana_levelka!=0){
      _menu.uloz_hru();
    }

    if(!PlayerPrefs.HasKey("no_ads")){
      animuj_zivoty_failed();
    }
    if(GameObject.Find("Canvas/hviezdicky")!=null){
      GameObject.Find("Canvas/hviezdicky").SetActive(false);
    }

    print("failed_prid()");
    failed.gameObject.SetActive(true);
    // The flag is set only after all setup above, and the panel then slides to x 0 over 0.75 s.
    failed_vybehlo = true;
    time_txt.gameObject.SetActive(false);
    LeanTween.moveX(failed , 0, 0.75f);
    ps.zahraj_shot("svih3");
  }

  void animuj_zivoty_failed(){
    // After 1 s the lives label pulses once in and out, then shows the updated count and plays its
    // fail particles.
    LeanTween.scale(zivoty_txt.gameObject ,Vector3.one*1.0f,0.2f).setDelay(1).setLoopPingPong(1).setOnComplete(()=>{
      zivoty_txt.text = "<sprite=3>"+_menu.zivoty;
      zivoty_txt.transform.Find("particles_zivoty_failed").GetComponent<ParticleSystem>().Play();
    });
  }

  public void animuj_zivoty_well_done(){
    // Shrinks the label to zero and back after 2 s, then refreshes the count with a sound and
    // particles.
    LeanTween.scale(zivoty_txt.gameObject ,Vector3.one*0,0.2f).setDelay(2).setLoopPingPong(1).setOnComplete(()=>{
      zivoty_txt.text = "<sprite=3>"+_menu.zivoty;
      ps.zahraj_shot("positivewin");
      zivoty_txt.transform.Find("particles_zivoty").GetComponent<ParticleSystem>().Play();
    });
  }

  /// <summary>
  /// In sublevel mode a podlevelka below 6 advances hrana_levelka and activates the preloaded copy,
  /// and sublevel 6 returns to the menu. In full-stage mode parts 1 to 5 advance the part. After
  /// part 6, the next page unlocks only if this is the newest level and the gems meet
  /// pole_gems_min[hrana_levelka/7-1]; for example, hrana_levelka 14 reads index 1. The index needs
  /// hrana_levelka of at least 7.
  /// </summary>
  public void continue_btn_click(){
    spusti_hru();
    if(_menu.whole_stage_level == 0){
      print("<color=yellow>_menu.podlevelka(_menu.hrana_levelka) : "+_menu.podlevelka(_menu.hrana_levelka)+"</color>");
      if(_menu.podlevelka(_menu.hrana_levelka) < 6){
        _menu.hrana_levelka++;
        aktivuj_tuto_scenu();
      }else{
        _menu.scena_po_medziscene = "_menu";
        spusti_nacitanu_scenu();
      }
    }

    if(_menu.whole_stage_level != 0){
      if(_menu.whole_stage_level < 6){
        _menu.whole_stage_level++;
        aktivuj_tuto_scenu();
      }else if(_menu.hrana_levelka == _menu.levelka && _menu.pocet_gems >= _menu.pole_gems_min[_menu.hrana_levelka/7-1]){
        _menu.prave_odomknuta_nova_strana = true;
        _menu.levelka++;
        _menu.uloz_hru();
        _menu.scena_po_medziscene = "_menu";
        spusti_nacitanu_scenu();
      }else{
        _menu.scena_po_medziscene = "_menu";
        spusti_nacitanu_scenu();
      }
    }
  }

  public void menu_btn_click(){
    _menu.prave_odomknuta_nova_strana = true;
    spusti_hru();
    _menu.scena_po_medziscene = "_menu";
    spusti_nacitanu_scenu();
  }

  /// <summary>
  /// A full stage restarts from part 1, while a sublevel restarts itself.
  /// </summary>
  public void restart_btn_click(){
    spusti_hru();
    if(_menu.whole_stage_level != 0){
      _menu.whole_stage_level = 1;
    }
    aktivuj_tuto_scenu(); 
  }
  
  public void zahraj_melodiu2(){
    ps.zahraj("melodia2");
  }
  public void zahraj_melodiu3(){
    ps.zahraj("melodia3");
  }

  /// <summary>
  /// Returns true for an odd scene level, e.g. 3 gives true and 4 gives false.
  /// </summary>
  private bool neparna_levelka(){
    bool pravda = true;
    if(_moje.levelka_podla_sceny() % 2 != 0){
      pravda = true;
    }else{
      pravda = false;
    }
    return pravda;
  }

  

  /// <summary>
  /// With activation held, isDone stays false, so this loop waits each frame until
  /// allowSceneActivation on _menu.ao2 is set to true.
  /// </summary>
  IEnumerator AsynchronousLoad (string scene) {
    yield return null;

    _menu.ao2 = SceneManager.LoadSceneAsync(scene);
    _menu.ao2.allowSceneActivation = false;
    while (!_menu.ao2.isDone) {
      yield return null;
    }
  }

  /// <summary>
  /// The destination is passed only through _menu.scena_po_medziscene, so callers set it first. The
  /// cover fades in over 0.5 s before "_scene_medzi" loads.
  /// </summary>
  public void spusti_nacitanu_scenu(){
    LeanTween.alpha(zakrytie , 0, 0);
    zakrytie.gameObject.SetActive(true);
    LeanTween.alpha(zakrytie , 1, 0.5f).setOnComplete(()=>{
      SceneManager.LoadScene("_scene_medzi");
    });
  }
  
  public void exituj_game(){
    _menu.exituj2();
  }

  public void watch_btn_click(){
    _menu.watch_btn_click_static();
  }

  public void editor_btn_click(){
    _menu.scena_po_medziscene = "level_editor";
    spusti_nacitanu_scenu();
  }

  public void ukaz_napovedu(string s){
    napoveda_txt.text = s;
    // Cancelling first restarts the timing for a repeated hint. The text slides to y -11 and rises
    // back to 104 after 5 s.
    LeanTween.cancel(napoveda_txt.GetComponent<RectTransform>());
    LeanTween.moveY(napoveda_txt.GetComponent<RectTransform>() , -11 , 0.5f);
    LeanTween.moveY(napoveda_txt.GetComponent<RectTransform>() , 104 , 2f).setDelay(5);
  }

  public void nacitaj_tuto_scenu(){
    StartCoroutine("nacitaj_tuto_scenu_ie");
  }
  
  /// <summary>
  /// Reloads the active scene by name with activation held, so the new copy waits partly loaded
  /// until aktivuj_tuto_scenu releases it.
  /// </summary>
  IEnumerator nacitaj_tuto_scenu_ie() {
    Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");


    _menu.ao3 = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    _menu.ao3.allowSceneActivation = false;

    yield return _menu.ao3;
  }

  public void aktivuj_tuto_scenu(){
    // Needs the _menu.ao3 started by this scene's nacitaj_tuto_scenu. Releasing it replaces the
    // scene with a fresh copy, which resets the level.
    _menu.ao3.allowSceneActivation = true;
  }





  static public void FB_level_completed(int stage, int sublevel, bool is_whole_stage) {
    // Nothing is logged until the Facebook SDK is initialized.
    if(!FB.IsInitialized){
      return;
    }
    print("FB_level_completed( stage:"+ stage + ",  sublevel:" + sublevel + ",  is_whole_stage:" + is_whole_stage + ")");
    var tutParams = new Dictionary<string, object>();
    tutParams["stage"] = stage;
    tutParams["sublevel"] = sublevel;
    tutParams["is_whole_stage"] = is_whole_stage;

    FB.LogAppEvent( "level_completed" , null , tutParams);
  }
  static public void FB_level_failed(int stage, int sublevel, bool is_whole_stage) {
    if(!FB.IsInitialized){
      return;
    }
    print("FB_level_failed( stage:"+ stage + ",  sublevel:" + sublevel + ",  is_whole_stage:" + is_whole_stage + ")");
    var tutParams = new Dictionary<string, object>();
    tutParams["stage"] = stage;
    tutParams["sublevel"] = sublevel;
    tutParams["is_whole_stage"] = is_whole_stage;

    FB.LogAppEvent( "level_failed" , null , tutParams);
  }

  static public void appsflyer_level_completed(int stage, int sublevel, bool is_whole_stage) {
    // Unlike the Facebook events there is no initialization check, and every value is sent as a
    // string.
    print("appsflyer_level_completed( stage:"+ stage + ",  sublevel:" + sublevel + ",  is_whole_stage:" + is_whole_stage + ")");
    Dictionary<string, string> appsflyer_data_dict = new Dictionary<string, string>();
      appsflyer_data_dict.Add("stage",            stage.ToString());
      appsflyer_data_dict.Add("sublevel",         sublevel.ToString());
      appsflyer_data_dict.Add("is_whole_stage",   is_whole_stage.ToString());

      AppsFlyer.trackRichEvent ("level_completed", appsflyer_data_dict);
  }
  static public void appsflyer_level_failed(int stage, int sublevel, bool is_whole_stage) {
    print("appsflyer_level_failed( stage:"+ stage + ",  sublevel:" + sublevel + ",  is_whole_stage:" + is_whole_stage + ")");
    Dictionary<string, string> appsflyer_data_dict = new Dictionary<string, string>();
      appsflyer_data_dict.Add("stage",            stage.ToString());
      appsflyer_data_dict.Add("sublevel",         sublevel.ToString());
      appsflyer_data_dict.Add("is_whole_stage",   is_whole_stage.ToString());

      AppsFlyer.trackRichEvent ("level_failed", appsflyer_data_dict);
  }

}
