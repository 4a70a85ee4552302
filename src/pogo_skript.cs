/*
 * Runs a pogo stick that the player's ragdoll character can mount. Each frame it shows a prompt
 * arrow and highlights the pose button when the character's torso is within 3 units of the seat
 * joint. A pose press then copies the character's limb transforms onto the stick's own body-part
 * objects and turns on five hinge joints that bind hands, torso and feet to the stick. It
 * dismounts on a second press, on death, on a head hit, or when both feet or both hands report
 * mimo_tela. While mounted, FixedUpdate turns the joystick into spin and jump boosts, and the
 * obsadeny flag here and mc.bike gate every step.
 */
using UnityEngine;

public class pogo_skript : MonoBehaviour
{
    /// <summary>
    /// Found by the name "panko" in Start; its child ragdoll_panko provides the rigidbodies, the
    /// move_controller_script in mc and the limb references used throughout.
    /// </summary>
    GameObject panko;
    Rigidbody ragdoll_panko;
    /// <summary>
    /// The move_controller_script on ragdoll_panko; this class reads its bike, mrtvy, torso_zivot
    /// and limb fields and writes bike, mrtvy, odpadni and nutene_move to hand control back and
    /// forth.
    /// </summary>
    move_controller_script mc;
    GameObject kostra;
    Rigidbody front_foot;
    Rigidbody back_foot;
    Rigidbody front_hand;
    Rigidbody back_hand;
    Rigidbody torso;
    /// <summary>
    /// Five joint objects under kostra: handle joints for each hand, a seat joint for the torso and
    /// a pedal joint for each foot. They are inactive while unmounted, and nasadni_na_bike turns
    /// them back on one limb at a time.
    /// </summary>
    GameObject front_riaditko_joint;
    GameObject back_riaditko_joint;
    GameObject sedatko_joint;
    GameObject front_pedal_joint;
    GameObject back_pedal_joint;
    float move_x; float move_y;
    Rigidbody pedale; Rigidbody kostra_rb;
    /// <summary>
    /// The stick's own counterparts of the character's body parts; nastav_ragdoll pairs each one
    /// with the matching part on mc when mounting.
    /// </summary>
    public GameObject rag, torso_rag, head_rag;
    public GameObject front_arm_upper_rag, front_arm_lower_rag, front_hand_rag;
    public GameObject back_arm_upper_rag, back_arm_lower_rag, back_hand_rag;
    public GameObject front_leg_upper_rag, front_leg_lower_rag, front_foot_rag;
    public GameObject back_leg_upper_rag, back_leg_lower_rag, back_foot_rag;
    Rigidbody kolo2;
    GameObject sipka;
    /// <summary>
    /// Set once the arrow fade-in starts, so the proximity check does not restart the tween every
    /// frame; cleared when the torso moves beyond 3 units or on mounting.
    /// </summary>
    bool sipka_ukazana;
    /// <summary>
    /// True while the character is mounted; only nasadni_na_bike sets it and only vysadni_z_biku
    /// clears it.
    /// </summary>
    public bool obsadeny;
    Transform front_pedal_bod;
    Transform back_pedal_bod;
    /// <summary>
    /// Latched in FixedUpdate once both feet or both hands have mimo_tela set; this class never
    /// clears it, so every later mount attempt ends with "major injury!".
    /// </summary>
    bool zmrzaceny_pre_bike;
    [HideInInspector] public bool bike_rozbity;
    /// <summary>
    /// Wheel height captured when a jump's spring releases; the upward boost in FixedUpdate is
    /// measured against it.
    /// </summary>
    float poloha_odrazenia;
    bool dosiahol_max_odrazenie;
    float current_speed;
    float pitch;
    float vol;
    AudioSource aud;
    /// <summary>
    /// True from spring release until the wheel touches ground after more than 0.9 s; trvanie_skoku
    /// counts that time.
    /// </summary>
    bool skok;
    float trvanie_skoku;
    PlaySound ps;
    /// <summary>
    /// Copied each Update from the ragdoll_bike collider's contact count; a non-zero value hides
    /// the prompt, refuses a mount and drives the unstick push in
    /// nastav_polohu_bike_pri_dotyku_ragdoll_coll.
    /// </summary>
    int ragdoll_bike_pocet_dotykov;
    ragdoll_bike_collider_dotyk ragdoll_bike_collider_dotyk;
    /// <summary>
    /// Last head zivot seen; any drop below it in FixedUpdate counts as a head hit. Starts at 100,
    /// so a head already below 100 triggers one update on the first physics step.
    /// </summary>
    float zivot_head_zaloha = 100;
    /// <summary>
    /// Frame z rotation mapped into -180..180 by FixedUpdate; the unstick push acts only while it
    /// is under 40 degrees either way.
    /// </summary>
    float uhol_bike;
    /// <summary>
    /// Set when an object named zaplava exists, raising the jump height cap from 2.625 to 4.375
    /// units.
    /// </summary>
    bool levelka_s_vysokymi_skokami;
    RectTransform pose_btn_vypln;
    _ovladanie ovladanie;
    /// <summary>
    /// Cleared on dismount and restored by a 2 s delayed call, so the character cannot remount at
    /// once.
    /// </summary>
    bool moznost_nasadnut = true;
    float original_orthographicSize;
    float top_speed_pitch = 4f;
    float min_pitch = 0.5f;
    float max_pitch = 0.9f;
    float scale_pitch = 2.5f;
    /// <summary>
    /// Frame x on the last mounted frame with no ragdoll collider contact; the unstick push drives
    /// the frame back toward this x.
    /// </summary>
    float posledna_poloha_pri_nedotyku_ragdoll;
    float trvanie_dotyku_ragdoll;
    /// <summary>
    /// 1 or -1; the unstick push reverses direction while trvanie_dotyku_ragdoll is between 2 and 4
    /// s.
    /// </summary>
    float koeficient_striedana_smeru = 1;

    /// <summary>
    /// Caches every part by hierarchy path; transform.Find returns null for a renamed child, and
    /// the GetComponent that follows then throws.
    /// </summary>
    void Start()
    {
        original_orthographicSize = Camera.main.orthographicSize;

        ps = transform.Find("kostra/gramec").GetComponent<PlaySound>();
        panko = GameObject.Find("panko");
        ragdoll_panko = panko.transform.Find("ragdoll_panko").GetComponent<Rigidbody>();
        mc = panko.transform.Find("ragdoll_panko").GetComponent<move_controller_script>();
        kostra = transform.Find("kostra").gameObject;
        kostra_rb = kostra.GetComponent<Rigidbody>();
        front_foot = panko.transform.Find("ragdoll_panko/front_foot_r").GetComponent<Rigidbody>();
        back_foot = panko.transform.Find("ragdoll_panko/back_foot_r").GetComponent<Rigidbody>();
        front_hand = panko.transform.Find("ragdoll_panko/front_hand").GetComponent<Rigidbody>();
        back_hand = panko.transform.Find("ragdoll_panko/back_hand").GetComponent<Rigidbody>();
        torso = panko.transform.Find("ragdoll_panko/torso").GetComponent<Rigidbody>();
        pedale = transform.Find("pedale").GetComponent<Rigidbody>();
        kolo2 = transform.Find("koleso02").GetComponent<Rigidbody>();
        front_riaditko_joint = kostra.transform.Find("front_riaditko_joint").gameObject;
        back_riaditko_joint = kostra.transform.Find("back_riaditko_joint").gameObject;
        sedatko_joint = kostra.transform.Find("sedatko_joint").gameObject;
        front_pedal_joint = kostra.transform.Find("front_pedal_joint").gameObject;
        back_pedal_joint = kostra.transform.Find("back_pedal_joint").gameObject;

        //aktualizacia (mela by sa realne robit v momente,
        //ked su body joints nepritomne (dislokovane)).. mozno pri vystupe z bike..
        //..hocico, funguje to..
        //ziskanie casti ragdoll panko na pootocenie:
        Vector3 front_hand_pos = front_hand.transform.position;
        Vector3 back_hand_pos = back_hand.transform.position;
        Vector3 front_foot_pos = front_foot.transform.position;
        Vector3 back_foot_pos = back_foot.transform.position;
        Vector3 torso_pos = torso.transform.position;

        front_hand.transform.position = front_riaditko_joint.transform.position;
        back_hand.transform.position = back_riaditko_joint.transform.position;
        front_foot.transform.position = front_pedal_joint.transform.position;
        back_foot.transform.position = back_pedal_joint.transform.position;
        torso.transform.position = sedatko_joint.transform.position;

        //vratenie casti ragdoll panko spat:
        front_hand.transform.position = front_hand_pos;
        back_hand.transform.position = back_hand_pos;
        front_foot.transform.position = front_foot_pos;
        back_foot.transform.position = back_foot_pos;
        torso.transform.position = torso_pos;


        // Joints start inactive so the unmounted stick leaves the character free; connectedBody is
        // set here and again on every mount, because vysadni_z_biku sets it to null.
        front_riaditko_joint.SetActive(false);
        back_riaditko_joint.SetActive(false);
        sedatko_joint.SetActive(false);
        front_pedal_joint.SetActive(false);
        back_pedal_joint.SetActive(false);

        front_riaditko_joint.GetComponent<HingeJoint>().connectedBody = front_hand;
        back_riaditko_joint.GetComponent<HingeJoint>().connectedBody = back_hand;
        sedatko_joint.GetComponent<HingeJoint>().connectedBody = torso;
        front_pedal_joint.GetComponent<HingeJoint>().connectedBody = front_foot;
        back_pedal_joint.GetComponent<HingeJoint>().connectedBody = back_foot;
        //koniec aktualizacie
        sipka = kostra.transform.Find("sipka/sipka01").gameObject;
        // A zero-duration alpha tween makes the arrow fully transparent at once; Update fades it
        // in and out.
        LeanTween.alpha(sipka, 0, 0);
        front_pedal_bod = pedale.transform.Find("front_pedal/bod");
        back_pedal_bod = pedale.transform.Find("back_pedal/bod");
        aud = kostra.transform.Find("gramec/bike").GetComponent<AudioSource>();
        ragdoll_bike_collider_dotyk = kostra.transform.Find("ragdoll_bike/ragdoll_bike_collider").GetComponent<ragdoll_bike_collider_dotyk>();

        if (GameObject.Find("zaplava") != null)
        {
            print("levelka_s_vysokymi_skokami = true");
            levelka_s_vysokymi_skokami = true;
        }

        // When Canvas/ovladanie is absent, ovladanie and pose_btn_vypln stay null, yet Update and
        // FixedUpdate read ovladanie once their earlier conditions pass.
        if (GameObject.Find("Canvas/ovladanie") != null)
        {
            ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
            pose_btn_vypln = ovladanie.transform.Find("pose_btn/obr").transform.Find("vypln").GetComponent<RectTransform>();
        }

        // Called last because mounting needs the joints, pedal points and ovladanie cached above.
        over_automaticke_nasadnutie();
    }

    /// <summary>
    /// Per-frame flow in this order: unstick push, prompt show and hide, mount request, dismount
    /// request, jump trigger, then the detached-limb joint check.
    /// </summary>
    void Update()
    {
        ragdoll_bike_pocet_dotykov = ragdoll_bike_collider_dotyk.pocet_dotykov;

        nastav_polohu_bike_pri_dotyku_ragdoll_coll();
        // Vector2.Distance ignores z. At exactly 3 units neither this show check nor the hide
        // check below fires, so the arrow keeps its current state.
        if (ragdoll_bike_pocet_dotykov == 0 && !obsadeny && !mc.mrtvy && !mc.bike && !bike_rozbity && !sipka_ukazana && !zmrzaceny_pre_bike && Vector2.Distance(mc.torso_trans.transform.position, sedatko_joint.transform.position) < 3f)
        {
            sipka_ukazana = true;
            _ovladanie.pose_btn_vyfarbeny = true;
            LeanTween.alpha(sipka, 1, 1f);
            LeanTween.cancel(pose_btn_vypln);
            LeanTween.alpha(pose_btn_vypln, 0.6f, 0.1f);
        }
        if (!obsadeny && sipka_ukazana && !mc.bike && Vector2.Distance(mc.torso_trans.transform.position, sedatko_joint.transform.position) > 3f)
        {
            LeanTween.alpha(sipka, 0, 1f);
            sipka_ukazana = false;
        }

        // pose_btn_vyfarbeny is static on _ovladanie, so every pogo_skript shares the same
        // highlight flag.
        if (_ovladanie.pose_btn_vyfarbeny && Vector2.Distance(mc.torso_trans.transform.position, sedatko_joint.transform.position) > 3f)
        {
            _ovladanie.pose_btn_vyfarbeny = false;
            LeanTween.cancel(pose_btn_vypln);
            LeanTween.alpha(pose_btn_vypln, 0, 0.2f);
        }

        if (!obsadeny && !mc.bike && !mc.mrtvy && !_game.well_done_vybehlo && !_game.failed_vybehlo
            && moznost_nasadnut && ovladanie.pose_down && _ovladanie.pose_btn_vyfarbeny
            && Vector2.Distance(mc.torso_trans.transform.position, sedatko_joint.transform.position) < 3f)
        {
            ovladanie.pose_down = false;
            // Restarting the collider zeroes its count and re-enables it after 0.1 s, so contacts
            // are counted afresh. The 0.2 s delay below lets that recount land before the blocked
            // check reads the field.
            refresni_ragdoll_bike_collider();

            LeanTween.delayedCall(0.2f, () =>
            {
                // The refusals are checked in order (blocked, destroyed, crippled), and only the
                // first that applies is shown.
                if (ragdoll_bike_pocet_dotykov > 0)
                {
                    Camera.main.GetComponent<_game>().ukaz_napovedu("pogostick is blocked!");
                    return;
                }
                if (bike_rozbity)
                {
                    Camera.main.GetComponent<_game>().ukaz_napovedu("pogostick destroyed!");
                    return;
                }
                if (zmrzaceny_pre_bike)
                {
                    _ovladanie.pose_btn_vyfarbeny = false;
                    Camera.main.GetComponent<_game>().ukaz_napovedu("major injury!");
                    return;
                }
                // Before mounting, the character is forced to face right, its horizontal velocity
                // is zeroed while vertical speed is kept, and idle plays; nasadni_na_bike runs
                // 0.15 s later.
                move_controller_script.facing_right = true;
                mc.refresni_pole_flip();//flip potrebuje mat refresnute
                mc.nastav_novy_facing();
                ragdoll_panko.velocity = new Vector3(0, ragdoll_panko.velocity.y, 0);
                mc.nutene_move = true;
                mc.anim.Play("panko01_idle");
                LeanTween.delayedCall(0.15f, () =>
                {
                    nasadni_na_bike();
                });
            });
        }

        // nasadni_na_bike sets pose_btn_vyfarbeny, so the next pose press while mounted reaches
        // this branch.
        if (obsadeny && !_game.well_done_vybehlo && !_game.failed_vybehlo)
        {
            if (ovladanie.pose_down && _ovladanie.pose_btn_vyfarbeny)
            {
                // Used up like the mounting press, so it cannot mount again when the 2 s lock ends.
                ovladanie.pose_down = false;
                vysadni_z_biku();
                return;
            }
        }

        // Fires on the frame after FixedUpdate sets mrtvy; vysadni_z_biku clears obsadeny, so it
        // runs once.
        if (obsadeny && mc.mrtvy)
        {
            vysadni_z_biku();
        }

        // A jump needs the wheel's dotyk_kolo to report ground contact and no jump already in
        // progress; the jump press is consumed at once.
        if (obsadeny && !_game.well_done_vybehlo && !_game.failed_vybehlo && kolo2.GetComponent<dotyk_kolo>().pocet_dotykov > 0 && !skok
            && ovladanie.jump_down)
        {
            ovladanie.jump_down = false;
            ps.zahraj_shot("pogo");
            ps.zastav("pogo2");
            // JointDrive is a struct, so each change must be assigned back to yDrive. The spring
            // is -2000 for 0.2 s, then the delayed call restores 2000 and starts skok; the lambda
            // keeps its own copy of jd.
            JointDrive jd = kolo2.GetComponent<ConfigurableJoint>().yDrive;
            jd.positionSpring = -2000;
            kolo2.GetComponent<ConfigurableJoint>().yDrive = jd;

            LeanTween.delayedCall(0.2f, () =>
            {
                skok = true;
                // Captured at release, so the height cap is measured from where the wheel is at
                // that moment.
                poloha_odrazenia = kolo2.position.y;
                dosiahol_max_odrazenie = false;
                jd.positionSpring = 2000;
                kolo2.GetComponent<ConfigurableJoint>().yDrive = jd;
            });
        }

        cekuj_aktivnost_jointov();
    }

    /// <summary>
    /// Part of the mount handshake; the count set to zero here is what Update copies until new
    /// contacts arrive.
    /// </summary>
    void refresni_ragdoll_bike_collider()
    {
        ragdoll_bike_collider_dotyk.GetComponent<Collider>().enabled = false;
        ragdoll_bike_collider_dotyk.pocet_dotykov = 0;
        LeanTween.delayedCall(0.1f, () =>
        {
            ragdoll_bike_collider_dotyk.GetComponent<Collider>().enabled = true;
        });
    }

    /// <summary>
    /// Physics step: steering and spin, crippling and damage checks, then the jump boost and
    /// landing.
    /// </summary>
    void FixedUpdate()
    {
        if (obsadeny && !_game.well_done_vybehlo && !_game.failed_vybehlo)
        {
            move_x = ovladanie.joystick01_vec().x;
            move_y = ovladanie.joystick01_vec().y;

            float angular_v = 4.5f;
            // The spin set below is 4.5 × 2.5 = 11.25 rad/s, and the physics engine limits it to
            // this 4.5 cap.
            kostra_rb.maxAngularVelocity = angular_v;

            if (move_x != 0)
            {
                // On the ground, and while rising in a jump, a positive joystick x spins the frame
                // toward negative z; while falling in a jump the same input spins it the other
                // way.
                if (!skok || (skok && kostra_rb.velocity.y > 0))
                {
                    kostra_rb.angularVelocity = Vector3.forward * angular_v * 2.5f * Mathf.Sign(move_x) * -1;
                }
                else
                {
                    kostra_rb.angularVelocity = Vector3.forward * angular_v * 2.5f * Mathf.Sign(move_x) * 1;
                }
            }
        }

        if (!zmrzaceny_pre_bike)
        {
            // && binds tighter than ||, so this needs both feet or both hands to have mimo_tela
            // set.
            if (mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela && mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela
            || mc.back_hand_rag.GetComponent<napatie_skript>().mimo_tela && mc.front_hand_rag.GetComponent<napatie_skript>().mimo_tela)
            {
                zmrzaceny_pre_bike = true;
                print("zmrzaceny_pre_bike = true;");
                if (obsadeny)
                {
                    vysadni_z_biku();
                    mc.odpadni = true;
                }
            }
        }

        // eulerAngles.z comes back in 0..360, so 350 becomes -10 and 90 stays 90.
        float uhol = kostra.transform.rotation.eulerAngles.z;
        if (uhol > 180)
        {
            uhol -= 360;
        }
        if (uhol < -180)
        {
            uhol += 360;
        }
        uhol_bike = uhol;
        // Only sets mrtvy; Update performs the dismount on its next frame.
        if (obsadeny && mc.torso_zivot <= 0)
        {
            mc.mrtvy = true;
        }


        // Any drop, however small, dismounts and drops a mounted rider. The stored value is then
        // updated so one hit triggers once.
        if (mc.head_rag.GetComponent<napatie_skript>().zivot < zivot_head_zaloha)
        {
            if (obsadeny)
            {
                vysadni_z_biku();
                mc.odpadni = true;
            }
            zivot_head_zaloha = mc.head_rag.GetComponent<napatie_skript>().zivot;
        }

        // The cap is 0.75 × 3.5 = 2.625 units, or 1.25 × 3.5 = 4.375 on levels with an object
        // named zaplava.
        float multiplier = 0.75f;
        if (levelka_s_vysokymi_skokami)
        {
            multiplier = 1.25f;
        }
        multiplier *= 3.5f;

        // The range runs from the cap down to the start, so the result is 1 at the start height
        // and 0 at the cap, clamped. After adding 0.45: on a normal level, a frame 1.3125 units up
        // gives 0.5 + 0.45 = 0.95.
        float invLerp_y = Mathf.InverseLerp(poloha_odrazenia + multiplier, poloha_odrazenia, kostra_rb.position.y);
        invLerp_y += 0.45f;

        // Read as (wheel at or above the cap, first time) or (frame's vertical speed under 0.2 and
        // either the frame has risen more than 5% of the range, since invLerp_y < 1.4, or the jump
        // has lasted over 1 s).
        if (kolo2.position.y >= poloha_odrazenia + multiplier && !dosiahol_max_odrazenie
            || kostra_rb.velocity.y < 0.2f && (invLerp_y < 1.4f
            || trvanie_skoku > 1f))
        {
            dosiahol_max_odrazenie = true;
        }
        if (skok && !dosiahol_max_odrazenie)
        {
            // Sets velocity outright each step, dropping any horizontal speed. It ranges from 8 ×
            // 1.45 = 11.6 at the start height down to 8 × 0.45 = 3.6 at the cap.
            kostra_rb.velocity = Vector2.up * 8f * invLerp_y;
        }

        if (skok && obsadeny && kolo2.GetComponent<dotyk_kolo>().pocet_dotykov == 0)
        {
            // Steering in the air adds 1000 × move_x force only while the wheel's x speed in the
            // joystick's direction is under 5.
            if (kolo2.velocity.x * Mathf.Sign(move_x) < 5)
            {
                kolo2.AddForce(Vector2.right * 1000 * move_x);
            }
        }

        if (skok)
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step. Requiring over 0.9 s keeps
            // ground contacts right after take-off from ending the jump.
            trvanie_skoku += Time.deltaTime;
            if (kolo2.GetComponent<dotyk_kolo>().pocet_dotykov > 0 && trvanie_skoku > 0.9f)
            {
                skok = false;
                trvanie_skoku = 0;
                ps.zahraj_shot("pogo2");
                ps.zastav("pogo");
            }
        }
    }

    /// <summary>
    /// Example: at speed 3 the ratio is 0.5, giving pitch 0.25 and volume 0.2; speeds at or below 1
    /// give volume -0.1 and at or above 5 give 0.5.
    /// </summary>
    void nastav_zvuk_bike()
    {
        float max_vol = 0.5f;
        current_speed = kostra_rb.velocity.magnitude;

        aud.mute = !obsadeny;
        if (_game.well_done_vybehlo || _game.failed_vybehlo)
        {
            aud.mute = true;
        }

        float speed_ratio = Mathf.InverseLerp(1, 5, current_speed);
        pitch = Mathf.Lerp(0.2f, 0.3f, speed_ratio);
        vol = Mathf.Lerp(-0.1f, max_vol, speed_ratio);

        aud.pitch = pitch;
        aud.volume = vol;
    }

    void nasadni_na_bike()
    {
        // Guards against a second mount, since both the pose-press path and
        // over_automaticke_nasadnutie schedule this call.
        if (mc.bike)
        {
            return;
        }

        // Keeps the button highlighted so the next pose press reaches the dismount branch in
        // Update.
        _ovladanie.pose_btn_vyfarbeny = true;
        ovladanie.zapni_ovladanie_tilt(false);
        mc.bike = true;
        nastav_kameru_bike(true);
        mc.moznost_zmenit_facing = true;
        LeanTween.cancel(sipka);
        LeanTween.alpha(sipka, 0, 0.5f);
        sipka_ukazana = false;
        ragdoll_panko.transform.Find("cupacik").gameObject.SetActive(false);
        // The capsule is centered and disabled while mounted; vysadni_z_biku re-enables it and
        // resets its center when the feet are intact.
        mc.cap.center = Vector3.zero;
        mc.cap.enabled = false;
        ragdoll_panko.drag = 0;
        // Sorting order is -50 while mounted and -999 after dismount.
        GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -50;
        obsadeny = true;
        nastav_ragdoll();
        front_pedal_joint.transform.position = front_pedal_bod.transform.position; //posuniem noh na pedale pred nastavenim coliderov a game objektov v metode nastav_ragdoll()
        back_pedal_joint.transform.position = back_pedal_bod.transform.position;
        LeanTween.cancel(ragdoll_panko.gameObject);
        // Z rotation is left free so the body can tilt with the frame; dismount with intact feet
        // freezes all rotation again.
        ragdoll_panko.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        // The controller's hinge targets and the controller itself stay off until vysadni_z_biku
        // turns both back on.
        mc.hj_target_enabled(false, 0, false);
        mc.enabled = false;

        // Reassigned on every mount because vysadni_z_biku sets each connectedBody to null.
        front_riaditko_joint.GetComponent<HingeJoint>().connectedBody = front_hand;
        back_riaditko_joint.GetComponent<HingeJoint>().connectedBody = back_hand;
        sedatko_joint.GetComponent<HingeJoint>().connectedBody = torso;
        front_pedal_joint.GetComponent<HingeJoint>().connectedBody = front_foot;
        back_pedal_joint.GetComponent<HingeJoint>().connectedBody = back_foot;

        // Each hand and foot joint turns on only when that part is not mimo_tela; the seat joint
        // always turns on. cekuj_aktivnost_jointov in the same frame still turns a joint off if
        // the upper or lower segment of that limb is mimo_tela.
        if (!mc.front_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            front_riaditko_joint.SetActive(true);
        }
        if (!mc.back_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            back_riaditko_joint.SetActive(true);
        }
        sedatko_joint.SetActive(true);
        if (!mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            front_pedal_joint.SetActive(true);
        }
        if (!mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            back_pedal_joint.SetActive(true);
        }

        // Limb springs of 500 with damper 30 are applied 0.2 s after the joints engage.
        LeanTween.delayedCall(0.2f, () =>
        {
            zapni_spring_koncatiny(mc.front_arm_lower_rag);
            zapni_spring_koncatiny(mc.back_arm_lower_rag);
            zapni_spring_koncatiny(mc.front_hand_rag);
            zapni_spring_koncatiny(mc.back_hand_rag);
            zapni_spring_koncatiny(mc.front_foot_rag);
            zapni_spring_koncatiny(mc.back_foot_rag);
            zapni_spring_koncatiny(mc.head_rag);
            zapni_spring_koncatiny(mc.back_leg_lower_rag);
            zapni_spring_koncatiny(mc.front_leg_lower_rag);
            LeanTween.cancel(ragdoll_panko.gameObject);
        });
    }

    /// <summary>
    /// Clears obsadeny before anything else, so callers that check it afterward do not dismount
    /// twice.
    /// </summary>
    public void vysadni_z_biku()
    {
        _ovladanie.tilt_left_down = false;
        _ovladanie.tilt_right_down = false;
        ovladanie.zapni_ovladanie_tilt(false);
        mc.nutene_move = false;
        nastav_kameru_bike(false);
        obsadeny = false;
        // Angle captured before the joints release; it decides below whether the capsule is reset
        // upright.
        float angle_z = kostra.transform.rotation.eulerAngles.z;
        if (angle_z > 180)
        {
            angle_z -= 360;
        }
        if (angle_z < -180)
        {
            angle_z += 360;
        }

        LeanTween.cancel(ragdoll_panko.gameObject);

        moznost_nasadnut = false;

        GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -999;
        mc.anim.speed = 1;
        mc.cap.enabled = true;
        ragdoll_panko.drag = 2;
        // mc.bike stays true for 0.5 s; the prompt and mount checks both require !mc.bike, so they
        // stay off for that window.
        LeanTween.delayedCall(0.5f, () =>
        {
            mc.bike = false;
        });
        //upcraj ho podla povodnej polohy joints collider behind pogo joints
        front_riaditko_joint.SetActive(false);
        back_riaditko_joint.SetActive(false);
        sedatko_joint.SetActive(false);
        front_pedal_joint.SetActive(false);
        back_pedal_joint.SetActive(false);


        // Without a connected body the joints hold nothing, so the limbs are free before the joint
        // objects are moved back.
        front_riaditko_joint.GetComponent<HingeJoint>().connectedBody = null;
        back_riaditko_joint.GetComponent<HingeJoint>().connectedBody = null;
        sedatko_joint.GetComponent<HingeJoint>().connectedBody = null;
        front_pedal_joint.GetComponent<HingeJoint>().connectedBody = null;
        back_pedal_joint.GetComponent<HingeJoint>().connectedBody = null;

        nastav_povodnu_polohu_jointov();

        // With both feet intact the character is put back on its feet; otherwise cupenie is set to
        // 1 and the character falls.
        if (!mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela && !mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            mc.moznost_zmenit_facing = false;
            mc.cap.center = new Vector3(0, -1.88f, 0);
            move_controller_script.facing_right = true;
            // Only when the frame was within 90 degrees of upright; a frame tipped further leaves
            // the capsule rotation as it was.
            if (Mathf.Abs(angle_z) < 90)
            {
                mc.cap.transform.rotation = Quaternion.Euler(0, 0, 0); //aby cap sedel na koleso
            }
            ragdoll_panko.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            move_controller_script.vstavanie = false;
            move_controller_script.spadnuty = false;
            move_controller_script.padanie = false;
            mc.aktivuj_nohy(true);
            mc.aktivuj_chodidla(true);
            move_controller_script.cupenie = 0;
            ragdoll_panko.velocity = Vector3.zero; //aj tak robil divne skoky pri vysadani..
            LeanTween.delayedCall(0.5f, () =>
            {
                mc.moznost_zmenit_facing = true;
            });
        }
        else
        { //pretoze si panko zranil nohy, tak je vysiel odpadnuty: celkom logicke, pravda...
            move_controller_script.cupenie = 1;
            mc.odpadni = true;
        }
        mc.hj_target_enabled(true, 0, false);
        mc.enabled = true;


        // The delayed call is tied to panko and restores mounting after 2 s.
        LeanTween.delayedCall(panko, 2f, () =>
        {
            moznost_nasadnut = true;
        });

        // Only useSpring is turned back on; the spring and damper values set by
        // zapni_spring_koncatiny stay as they were.
        if (mc.back_arm_lower_rag.GetComponent<HingeJoint>() != null)
        {
            mc.back_arm_lower_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.front_hand_rag.GetComponent<HingeJoint>() != null)
        {
            mc.front_hand_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.back_hand_rag.GetComponent<HingeJoint>() != null)
        {
            mc.back_hand_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.front_foot_rag.GetComponent<HingeJoint>() != null)
        {
            mc.front_foot_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.back_foot_rag.GetComponent<HingeJoint>() != null)
        {
            mc.back_foot_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.back_arm_lower_rag.GetComponent<HingeJoint>() != null)
        {
            mc.back_arm_lower_rag.GetComponent<HingeJoint>().useSpring = true;
        }
        if (mc.head_rag.GetComponent<HingeJoint>() != null)
        {
            mc.head_rag.GetComponent<HingeJoint>().useSpring = true;
        }
    }

    /// <summary>
    /// JointSpring is a struct, so the edited copy must be assigned back to hj.spring. A part
    /// without a HingeJoint is skipped.
    /// </summary>
    void zapni_spring_koncatiny(GameObject go)
    {
        HingeJoint hj = go.GetComponent<HingeJoint>();
        if (hj == null)
        {
            return;
        }
        JointSpring js = hj.spring;
        js.spring = 500;
        js.damper = 30;
        hj.spring = js;
        hj.useSpring = true;
    }

    void vypni_spring_koncatiny(GameObject go)
    {
        HingeJoint hj = go.GetComponent<HingeJoint>();
        if (hj == null)
        {
            return;
        }
        hj.useSpring = false;
    }

    /// <summary>
    /// The torso and the root are always paired. Every other part is paired with its counterpart
    /// here only if it is not mimo_tela, so the stick's copy of a missing limb keeps its previous
    /// transform.
    /// </summary>
    void nastav_ragdoll()
    {
        _moje.kopiruj_transform(mc.gameObject, rag);//kvoli ozadiu.. vyrovnane, aby zostal v ozadi v case vypnutia..

        _moje.kopiruj_transform(mc.torso_rag, torso_rag);
        //cupacik nastavujem cez scale!! (inak neplni tu funkciu).. pozri update v move algorithme..
        if (!mc.head_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.head_rag, head_rag);
        }

        if (!mc.front_arm_upper_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_arm_upper_rag, front_arm_upper_rag);
        }
        if (!mc.front_arm_lower_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_arm_lower_rag, front_arm_lower_rag);
        }
        if (!mc.front_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_hand_rag, front_hand_rag);
        }

        if (!mc.back_arm_upper_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_arm_upper_rag, back_arm_upper_rag);
        }
        if (!mc.back_arm_lower_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_arm_lower_rag, back_arm_lower_rag);
        }
        if (!mc.back_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_hand_rag, back_hand_rag);
        }

        if (!mc.front_leg_upper_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_leg_upper_rag, front_leg_upper_rag);
        }
        if (!mc.front_leg_lower_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_leg_lower_rag, front_leg_lower_rag);
        }
        if (!mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.front_foot_rag, front_foot_rag);
        }

        if (!mc.back_leg_upper_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_leg_upper_rag, back_leg_upper_rag);
        }
        if (!mc.back_leg_lower_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_leg_lower_rag, back_leg_lower_rag);
        }
        if (!mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            _moje.kopiruj_transform(mc.back_foot_rag, back_foot_rag);
        }
    }

    /// <summary>
    /// Each joint object must also carry a ConfigurableJoint and a napatie_pogo component;
    /// povodna_poloha supplies the local position it returns to.
    /// </summary>
    void nastav_povodnu_polohu_jointov()
    {
        //INAK TO SPRAVI ERROR PEKNE DO TERMINALU..
        front_riaditko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = true;
        back_riaditko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = true;
        sedatko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = true;
        front_pedal_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = true;
        back_pedal_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = true;
        //nastavi sa na povodnu polohu na bike (presunulo sa to po vysadeni od bike hracom a musi sa vratit):
        front_riaditko_joint.transform.localPosition = front_riaditko_joint.GetComponent<napatie_pogo>().povodna_poloha;
        back_riaditko_joint.transform.localPosition = back_riaditko_joint.GetComponent<napatie_pogo>().povodna_poloha;
        sedatko_joint.transform.localPosition = sedatko_joint.GetComponent<napatie_pogo>().povodna_poloha;
        front_pedal_joint.transform.localPosition = front_pedal_joint.GetComponent<napatie_pogo>().povodna_poloha;
        back_pedal_joint.transform.localPosition = back_pedal_joint.GetComponent<napatie_pogo>().povodna_poloha;

        //ako sa to je potrebne nastavit spat, inak to prepise svoju povodnu polohu, a divne to potom funguje:
        front_riaditko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = false;
        back_riaditko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = false;
        sedatko_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = false;
        front_pedal_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = false;
        back_pedal_joint.GetComponent<ConfigurableJoint>().autoConfigureConnectedAnchor = false;
    }

    /// <summary>
    /// A handle or pedal joint turns off if any of that limb's three segments is mimo_tela. Nothing
    /// here turns it back on; only nasadni_na_bike does.
    /// </summary>
    void cekuj_aktivnost_jointov()
    {
        if (mc.front_arm_upper_rag.GetComponent<napatie_skript>().mimo_tela || mc.front_arm_lower_rag.GetComponent<napatie_skript>().mimo_tela || mc.front_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            front_riaditko_joint.SetActive(false);
        }
        if (mc.back_arm_upper_rag.GetComponent<napatie_skript>().mimo_tela || mc.back_arm_lower_rag.GetComponent<napatie_skript>().mimo_tela || mc.back_hand_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            back_riaditko_joint.SetActive(false);
        }

        if (mc.front_leg_upper_rag.GetComponent<napatie_skript>().mimo_tela || mc.front_leg_lower_rag.GetComponent<napatie_skript>().mimo_tela || mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            front_pedal_joint.SetActive(false);
        }
        if (mc.back_leg_upper_rag.GetComponent<napatie_skript>().mimo_tela || mc.back_leg_lower_rag.GetComponent<napatie_skript>().mimo_tela || mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            back_pedal_joint.SetActive(false);
        }
    }

    /// <summary>
    /// Example: upper leg at 10° and lower at 20° gives DeltaAngle 10 &gt; 0, so the rider
    /// dismounts. Upper at 350° and lower at 5° gives 15, also positive, because DeltaAngle wraps
    /// across 0.
    /// </summary>
    void cekuj_zalomenie_nohy()
    {
        if (!obsadeny)//uz se to deje obsadeny false..
        {
            return;
        }
        if (mc.back_foot_rag.GetComponent<napatie_skript>().mimo_tela || mc.front_foot_rag.GetComponent<napatie_skript>().mimo_tela)
        {
            return;
        }
        float back_leg_upper = mc.back_leg_upper_rag.transform.eulerAngles.z;
        float back_leg_lower = mc.back_leg_lower_rag.transform.eulerAngles.z;
        float front_leg_upper = mc.front_leg_upper_rag.transform.eulerAngles.z;
        float front_leg_lower = mc.front_leg_lower_rag.transform.eulerAngles.z;
        if (Mathf.DeltaAngle(back_leg_upper, back_leg_lower) > 0 || Mathf.DeltaAngle(front_leg_upper, front_leg_lower) > 0)
        {
            vysadni_z_biku();
            mc.odpadni = true;
            print("vysadol som z biku lebo som si zalomil nohu");
        }
    }

    /// <summary>
    /// Mounting tweens bike_vec y from 0 to -0.6 and velkost from the start size to 7 over 1.5 s.
    /// Dismounting runs the reverse, starting from -0.6 and 7 whatever the current values are.
    /// </summary>
    void nastav_kameru_bike(bool nove_nastavenie)
    {
        float time_ = 1.5f;
        float size_ = 7;
        float cam_y = -0.6f;
        if (nove_nastavenie)
        {
            LeanTween.value(0, cam_y, time_).setOnUpdate((float val) =>
            {
                Camera.main.GetComponent<Awesome2DCamera>().bike_vec = new Vector2(0, val);
            });
            LeanTween.value(original_orthographicSize, size_, time_).setOnUpdate((float val) =>
            {
                Camera.main.GetComponent<Awesome2DCamera>().velkost = val;
            });
        }
        if (!nove_nastavenie)
        {
            LeanTween.value(cam_y, 0, time_).setOnUpdate((float val) =>
            {
                Camera.main.GetComponent<Awesome2DCamera>().bike_vec = new Vector2(0, val);
            });
            LeanTween.value(size_, original_orthographicSize, time_).setOnUpdate((float val) =>
            {
                Camera.main.GetComponent<Awesome2DCamera>().velkost = val;
            });
        }
    }

    /// <summary>
    /// Unstick push for the unmounted stick. While something touches its ragdoll collider and it
    /// stands within 40° of upright, it is pushed along x toward the last clear mounted position,
    /// reversing during seconds 2–4 of each 4 s cycle.
    /// </summary>
    void nastav_polohu_bike_pri_dotyku_ragdoll_coll()
    {
        if (_game.failed_vybehlo || _game.well_done_vybehlo)
        {
            return;
        }

        if (ragdoll_bike_pocet_dotykov == 0 && obsadeny)
        {
            posledna_poloha_pri_nedotyku_ragdoll = kostra.transform.position.x;
        }

        if (ragdoll_bike_pocet_dotykov > 0
            && !obsadeny 
            && Mathf.Abs(uhol_bike) < 40)
        {
            trvanie_dotyku_ragdoll += Time.deltaTime;
            if (trvanie_dotyku_ragdoll > 2 && trvanie_dotyku_ragdoll < 4)
            {
                koeficient_striedana_smeru = -1;
            }
            else
            {
                koeficient_striedana_smeru = 1;
            }

            if (trvanie_dotyku_ragdoll > 4)
            {
                trvanie_dotyku_ragdoll = 0;
            }

            float smer_pohybu = 1;
            if (posledna_poloha_pri_nedotyku_ragdoll < kostra.transform.position.x)
            {
                smer_pohybu = -1;
            }
            smer_pohybu *= koeficient_striedana_smeru;

            // Force 2500 is added only while the frame's speed is under 5.
            if (kostra_rb.velocity.magnitude < 5)
                kostra_rb.AddForce(new Vector3(smer_pohybu * 2500, 0, 0));
        }
    }

    /// <summary>
    /// Auto-mounts at scene start when the torso begins within 3 units of the seat. This path skips
    /// the pose press and the blocked, destroyed and crippled checks, and calls mc.nastav_typ after
    /// mounting.
    /// </summary>
    void over_automaticke_nasadnutie()
    {
        if (Vector2.Distance(mc.torso_trans.transform.position, sedatko_joint.transform.position) < 3f)
        {
            print("automaticky nasadam hned na zaciatku, pretoze bike je blizko");
            ragdoll_panko.velocity = new Vector3(0, ragdoll_panko.velocity.y, 0);
    mc.nutene_move = true;
            mc.anim.Play("panko01_idle");
            LeanTween.delayedCall(0.15f, () =>
            {
                nasadni_na_bike();
                mc.nastav_typ();
            });
        }
    }
}
