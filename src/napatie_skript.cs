/*
 * Watches the force on one ragdoll part's hinge joint every frame and tears the part off when that
 * force passes a per-part limit, or when urvi is set. Update picks a factor, sila_objektu, from
 * what the part and the torso are touching, the controller's state and crushing, and divides the
 * limit by it. On a tear, znic_joint destroys the joint, moves the part under the udy container,
 * marks it and the parts hanging below it as off the body, and releases any guts after a delay.
 * vyhodnot_zivot then turns the set of lost parts into a movement phase on the shared
 * move_controller_script. Copies on sibling parts coordinate only through their mimo_tela flags
 * and the controller's fields.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public class napatie_skript : MonoBehaviour
{
    /// <summary>
    /// Forces a tear on the next Update whatever the force; Update also sets it once zivot drops to
    /// zero or below.
    /// </summary>
    public bool urvi = false;
    private HingeJoint hj;
    private Rigidbody connected_rb;
    private Rigidbody rb;
    float napatie = 0;
    /// <summary>
    /// Health of the part; at zero or below, Update sets urvi and the part tears off.
    /// </summary>
    [HideInInspector]
    public float zivot = 100;

    /// <summary>
    /// Tear limits per part, in the units of napo (joint force divided by 100, truncated); Update
    /// divides each by sila_objektu, so a larger factor means less force is needed.
    /// </summary>
    float max_head = 9;
    float max_arm_upper = 5;
    float max_arm_lower = 6;
    float max_hand = 7;
    float max_leg_upper = 5;
    float max_leg_lower = 6;
    float max_foot = 5;

    /// <summary>
    /// Root of the ragdoll, found by name in Start; each part field below is one of its named
    /// children and is compared with gameObject to learn which part this copy sits on.
    /// </summary>
    Transform panko;
    GameObject head;
    GameObject torso;
    GameObject front_arm_upper;
    GameObject front_arm_lower;
    GameObject front_hand;
    GameObject back_arm_upper;
    GameObject back_arm_lower;
    GameObject back_hand;
    GameObject front_leg_upper;
    GameObject front_leg_lower;
    GameObject front_foot_r;
    GameObject back_leg_upper;
    GameObject back_leg_lower;
    GameObject back_foot_r;
    /// <summary>
    /// Container that torn parts and loose gut pieces are reparented under.
    /// </summary>
    Transform udy;
    move_controller_script mcs;
    SpriteRenderer sprite;
    float vzd_povod;
    float vzd;
    /// <summary>
    /// Set when this part tears; from then on Update skips every tension check, so Update tears a
    /// part at most once.
    /// </summary>
    bool odtrhnuta = false;
    /// <summary>
    /// True once the part is off the body, either torn itself or hanging below a torn parent
    /// (vypni_mrtvy_joint sets it then); other copies read it to gate tearing and to choose the
    /// movement phase.
    /// </summary>
    public bool mimo_tela = false;
    bool dotyk_piest;

    /// <summary>
    /// Optional child switched on at the tear; it, crevo_breakable and guts_v_pankovi feed the
    /// delayed gut release in znic_joint and cekuj_sucast_body.
    /// </summary>
    Transform guts;
    Transform crevo_breakable;
    Transform guts_v_pankovi;

    /// <summary>
    /// This frame's joint force divided by 100 and truncated to a whole number.
    /// </summary>
    float napo;
    /// <summary>
    /// Head height at the moment it tore, used to drop the camera target once the head has fallen
    /// far.
    /// </summary>
    float poloha_hlavy_v_case_odtrhnutia;
    // Start is called before the first frame update
    void Start()
    {
        // The GameObject.Find and panko.Find results are used without null checks, so a missing
        // name throws here.
        hj = GetComponent<HingeJoint>();
        connected_rb = hj.connectedBody;
        rb = GetComponent<Rigidbody>();
        panko = GameObject.Find("ragdoll_panko").transform;
        mcs = panko.GetComponent<move_controller_script>();

        head = panko.Find("head").gameObject;
        torso = panko.Find("torso").gameObject;
        front_arm_upper = panko.Find("front_arm_upper").gameObject;
        front_arm_lower = panko.Find("front_arm_lower").gameObject;
        front_hand = panko.Find("front_hand").gameObject;
        back_arm_upper = panko.Find("back_arm_upper").gameObject;
        back_arm_lower = panko.Find("back_arm_lower").gameObject;
        back_hand = panko.Find("back_hand").gameObject;
        front_leg_upper = panko.Find("front_leg_upper").gameObject;
        front_leg_lower = panko.Find("front_leg_lower").gameObject;
        front_foot_r = panko.Find("front_foot_r").gameObject;
        back_leg_upper = panko.Find("back_leg_upper").gameObject;
        back_leg_lower = panko.Find("back_leg_lower").gameObject;
        back_foot_r = panko.Find("back_foot_r").gameObject;
        udy = GameObject.Find("panko/udy").transform;

        sprite = GetComponent<SpriteRenderer>();
        vzd_povod = Vector3.Distance(connected_rb.position, rb.position);

        // transform.Find returns null when the child is absent, which is why guts and
        // crevo_breakable are null-checked later.
        guts = transform.Find("guts");

        crevo_breakable = transform.Find("guts/crevo_breakable_suc");

        guts_v_pankovi = GameObject.Find("guts_v_pankovi").transform;
    }

    // Update is called once per frame
    void Update()
    {
        
        // These head checks sit above the early return so they keep running after the head is off:
        // once it has fallen more than 20 units below where it tore, the main camera's
        // Awesome2DCamera loses its target.
        if (gameObject == head && odtrhnuta)
        {
            if (poloha_hlavy_v_case_odtrhnutia - transform.position.y > 20)
            {
                Camera.main.GetComponent<Awesome2DCamera>().target = null;
            }
        }
        if (gameObject == head && odtrhnuta)
        {
            // Above speed 15 the velocity drops by 10% each frame, e.g. 20, 18, 16.2, 14.58, after
            // which damping stops.
            if(rb.velocity.magnitude > 15)
            {
                rb.velocity *= 0.9f;
            }
        }
        // Nothing tears in the first 2 seconds after the level loads, and a torn part is never
        // checked again.
        if (odtrhnuta || Time.timeSinceLevelLoad < 2)
        {
            return;
        }
        // The factor starts at 0.25 (0.5 when dead); the steps below override or scale it in
        // order, so later rules win.
        float sila_objektu = 0.25f;
        if (mcs.mrtvy)
        {
            sila_objektu = 0.5f;
        }
        // Touching a body that moves faster than 0.1 and has no dobrak_skript raises the factor to
        // 0.9, or 2.99 when dead.
        if (GetComponent<dotyk_koncatina>().pocet_dotykov_pohyb > 0 && GetComponent<dotyk_koncatina>().rb_pohyb != null)
        {
            if(GetComponent<dotyk_koncatina>().rb_pohyb.velocity.magnitude > 0.1f
                && GetComponent<dotyk_koncatina>().rb_pohyb.GetComponent<dobrak_skript>() == null)
            {
                sila_objektu = 0.9f;
                if (mcs.mrtvy)
                {
                    sila_objektu = 2.99f;
                }
            }
        }
        // A part hinged directly to the torso uses 3 when the torso touches such a moving body,
        // overriding the earlier values.
        if(connected_rb == torso.GetComponent<Rigidbody>()
            && torso.GetComponent<dotyk_koncatina>().pocet_dotykov_pohyb > 0 && torso.GetComponent<dotyk_koncatina>().rb_pohyb != null)
        {
            if (torso.GetComponent<dotyk_koncatina>().rb_pohyb.velocity.magnitude > 0.1f
                && torso.GetComponent<dotyk_koncatina>().rb_pohyb.GetComponent<dobrak_skript>() == null)
            {
                sila_objektu = 3f;
            }
        }
        // Whatever was chosen is cut to three quarters when pocitaj_napo is false, e.g. 0.9
        // becomes 0.675.
        if (!mcs.pocitaj_napo)
        {
            sila_objektu = sila_objektu * .75f;
        }
        // A touching head during the jump state on layer 0 gets the factor times 0.004, e.g. 0.25
        // becomes 0.001 and its limit rises to 9000.
        if (GetComponent<dotyk_koncatina>().pocet_dotykov_pohyb > 0 && GetComponent<dotyk_koncatina>().rb_pohyb != null && gameObject == head)
        {
            if (mcs.anim.GetCurrentAnimatorStateInfo(0).IsName("panko01_skok"))
            {
                sila_objektu *= 0.004f;
            }
        }
        // Contact with a dobrak_skript body makes tearing 100 times harder; if that body's
        // odpadavacia_rychlost is non-zero and its speed exceeds it, the controller is still told
        // to fall.
        if (GetComponent<dotyk_koncatina>().pocet_dotykov_pohyb > 0 && GetComponent<dotyk_koncatina>().rb_pohyb != null
            && GetComponent<dotyk_koncatina>().rb_pohyb.GetComponent<dobrak_skript>() != null)
        {
            sila_objektu *= 0.01f;
            if (GetComponent<dotyk_koncatina>().rb_pohyb.GetComponent<dobrak_skript>().odpadavacia_rychlost != 0)
            {
                if (GetComponent<dotyk_koncatina>().rb_pohyb.velocity.magnitude > GetComponent<dotyk_koncatina>().rb_pohyb.GetComponent<dobrak_skript>().odpadavacia_rychlost)
                {
                    mcs.odpadni = true;
                }
            }
        }
        // Crushing replaces every earlier factor with 100, so the head limit 9 becomes 0.09 and
        // any napo of 1 or more (force of 100 or more) tears it.
        if (torso.GetComponent<dotyk_drtenie>() != null && torso.GetComponent<dotyk_drtenie>().je_drteny)
        {
            sila_objektu = 100;
        }

        // Example: a force of 3750 gives 37.5, truncated to 37; with factor 0.25 the head limit is
        // 9 / 0.25 = 36, so 37 tears it.
        napo = (int)(hj.currentForce.magnitude / 100f);

        if(zivot <= 0)
        {
            urvi = true;
        }

        if(gameObject == head)
        {
            // A head tear marks the controller dead and fallen, cancels its tweens and turns on
            // the neck blood; sounds play here and again inside znic_joint.
            if(napo > max_head / sila_objektu || urvi)
            {
                poloha_hlavy_v_case_odtrhnutia = transform.position.y;
                zahraj_zvuky();
                print("sila_objektu: "+ sila_objektu);
                mcs.odpadni = true;
                mcs.mrtvy = true;
                LeanTween.cancel(mcs.gameObject);
                odtrhnuta = true;
                head.transform.Find("krv").gameObject.SetActive(true);
                torso.transform.Find("krv_neck").gameObject.SetActive(true);
                torso.transform.Find("krv01").gameObject.SetActive(true);
                znic_joint();

                // Raises the torn head and its blood in sorting order and moves the head to
                // udy_layer.
                GetComponent<SpriteRenderer>().sortingOrder = 900;
                head.transform.Find("krv").GetComponent<SpriteRenderer>().sortingOrder = 905;
                _moje.nastav_sorting_layer(gameObject, "udy_layer",true);
                
            }
            // Near miss for a living head: above 80% of the limit (28.8 with factor 0.25, so napo
            // 29) with pocitaj_napo set and not spadnuty, the controller falls and kneels without
            // a tear; a tear in the same frame has already set mrtvy, so this is skipped then.
            if(!mcs.mrtvy && napo > max_head*.8f / sila_objektu && mcs.pocitaj_napo
                && !move_controller_script.spadnuty)
            {
                mcs.odpadni = true;
                mcs.do_poklaku = true;
                print(">>>>>>   mcs.odpadni = true; -- hlava");
            }
                  
        }

        if (gameObject == front_arm_upper || gameObject == back_arm_upper)
        {
            // && binds tighter than ||, so an upper arm only tears by force when its own lower
            // arm is already detached; urvi alone also suffices.
            if (napo > max_arm_upper / sila_objektu && (gameObject == front_arm_upper ? front_arm_lower : back_arm_lower).GetComponent<napatie_skript>().mimo_tela || urvi)
            {
                odtrhnuta = true;
                transform.Find("krv_torso").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_arm_upper)
                {
                    torso.transform.Find("krv_arm").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(front_arm_lower, "udy_layer", true);
                    _moje.nastav_sorting_layer(front_hand, "udy_layer", true);
                }
                else
                {
                    torso.transform.Find("krv03").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(back_arm_lower, "udy_layer", true);
                    _moje.nastav_sorting_layer(back_hand, "udy_layer", true);
                }
                torso.transform.Find("krv02").gameObject.SetActive(true);
                _moje.nastav_sorting_layer(gameObject, "udy_layer", true);
            }
        }
        // A lower arm tears on its own limit whatever its hand's state, and puts blood on the
        // stump of its upper arm.
        if (gameObject == front_arm_lower || gameObject == back_arm_lower)
        {
            if (napo > max_arm_lower / sila_objektu || urvi)
            {
                odtrhnuta = true;
                transform.Find("krv_arm").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_arm_lower)
                {
                    front_arm_upper.transform.Find("krv_arm").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(front_hand, "udy_layer", true);
                }
                if (gameObject == back_arm_lower)
                {
                    back_arm_upper.transform.Find("krv_arm").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(back_hand, "udy_layer", true);
                }
                _moje.nastav_sorting_layer(gameObject, "udy_layer", true);
            }
        }
        // A torn hand shows blood at the wrist end of its lower arm.
        if (gameObject == front_hand || gameObject == back_hand)
        {
            if (napo > max_hand / sila_objektu || urvi)
            {
                odtrhnuta = true;
                transform.Find("krv").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_hand)
                {
                    front_arm_lower.transform.Find("krv_hand").gameObject.SetActive(true);
                }
                if (gameObject == back_hand)
                {
                    back_arm_lower.transform.Find("krv_hand").gameObject.SetActive(true);
                }
                _moje.nastav_sorting_layer(gameObject, "udy_layer", true);
            }
        }
        if (gameObject == front_leg_upper || gameObject == back_leg_upper)
        {
            // Same precedence as the arms: the upper leg tears by force only after its own lower
            // leg is gone, or when forced by urvi.
            if (napo > max_leg_upper / sila_objektu && (gameObject == front_leg_upper ? front_leg_lower : back_leg_lower).GetComponent<napatie_skript>().mimo_tela || urvi)
            {
                // Only a leg part still on the body makes the controller fall; one already hanging
                // from a torn parent does not.
                if (!mimo_tela)
                {
                    mcs.odpadni = true;
                }
                odtrhnuta = true;
                transform.Find("krv_torso").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_leg_upper)
                {
                    torso.transform.Find("krv_leg").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(front_leg_lower, "udy_layer", true);
                    _moje.nastav_sorting_layer(front_foot_r, "udy_layer", true);
                }
                else
                {
                    torso.transform.Find("krv04").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(back_leg_lower, "udy_layer", true);
                    _moje.nastav_sorting_layer(back_foot_r, "udy_layer", true);
                }
                torso.transform.Find("krv04").gameObject.SetActive(true);
                _moje.nastav_sorting_layer(gameObject, "udy_layer",true);
                // When this part has guts, they move to the Default layer while the leg goes to
                // udy_layer.
                if(guts != null)
                {
                    _moje.nastav_sorting_layer(guts.gameObject, "Default", true); 
                }
             
            }
        }
       
        if (gameObject == front_leg_lower || gameObject == back_leg_lower)
        {
            if (napo > max_leg_lower / sila_objektu || urvi)
            {
                if (!mimo_tela)
                {
                    mcs.odpadni = true;
                }
                odtrhnuta = true;
                transform.Find("krv_leg").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_leg_lower)
                {
                    front_leg_upper.transform.Find("krv_leg").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(front_foot_r, "udy_layer", true);
                }
                if (gameObject == back_leg_lower)
                {
                    back_leg_upper.transform.Find("krv_leg").gameObject.SetActive(true);
                    _moje.nastav_sorting_layer(back_foot_r, "udy_layer", true);
                } 
                _moje.nastav_sorting_layer(gameObject, "udy_layer",true);
            }
        }
        if (gameObject == front_foot_r || gameObject == back_foot_r)
        {
            if (napo > max_foot / sila_objektu || urvi)
            {
                // A foot still on the body never tears by force; it needs urvi or to be off the
                // body already, e.g. after its lower leg tore. The return ends Update, and nothing
                // follows the foot branch.
                if(!mimo_tela && !urvi)
                {
                    return;
                }
                if (!mimo_tela)
                {
                    mcs.odpadni = true;
                }
                odtrhnuta = true;
                transform.Find("krv").gameObject.SetActive(true);
                znic_joint();
                if (gameObject == front_foot_r)
                {
                    front_leg_lower.transform.Find("krv_foot").gameObject.SetActive(true);
                }
                if (gameObject == back_foot_r)
                {
                    back_leg_lower.transform.Find("krv_foot").gameObject.SetActive(true);
                } 
                _moje.nastav_sorting_layer(gameObject, "udy_layer",true);
            }
        }
    }

    /// <summary>
    /// Sorts gut pieces from mcs.pole_creva: a piece whose pripojene_body is this part's rigidbody
    /// (or, for the front upper arm or leg, the lower segment's) is flagged as off the body.
    /// Flagged pieces go under udy and the rest under guts_v_pankovi, and each handled piece gets
    /// mass 0.01. Null entries and pieces with an inactive parent are skipped.
    /// </summary>
    void cekuj_sucast_body()
    {
        foreach (GameObject s in mcs.pole_creva)
        {
            if (s != null && s.transform.parent.gameObject.activeSelf)
            {
                if (s.GetComponent<crevo_skript>().pripojene_body == rb)
                {
                    s.GetComponent<crevo_skript>().mimo_tela = true;
                }

                if (gameObject == front_arm_upper && s.GetComponent<crevo_skript>().pripojene_body == front_arm_lower.GetComponent<Rigidbody>())
                {
                    s.GetComponent<crevo_skript>().mimo_tela = true;
                }
                if (gameObject == front_leg_upper && s.GetComponent<crevo_skript>().pripojene_body == front_leg_lower.GetComponent<Rigidbody>())
                {
                    s.GetComponent<crevo_skript>().mimo_tela = true;
                }


                if (s.GetComponent<crevo_skript>().mimo_tela)
                {
                    s.transform.parent = udy;
                }
                else
                {
                    s.transform.parent = guts_v_pankovi;
                }
                s.GetComponent<Rigidbody>().mass = 0.01f;
            }
        }
    }

    /// <summary>
    /// Blood always plays; the hurt sound plays only while alive and still attached. Names
    /// containing "arm" or "leg" add bone and spray sounds; "head" adds spray and a hurt sound 0.3
    /// s later.
    /// </summary>
    void zahraj_zvuky()
    {
        mcs.zahraj_blood();
        if (!mcs.mrtvy && !mimo_tela)
        {
            mcs.zahraj_hurt();
        }
        if (name.IndexOf("arm") > -1 || name.IndexOf("leg") > -1)
        {
            mcs.zahraj_kost();
            mcs.zahraj_striekanie();
        }
        if (name.IndexOf("head") > -1)
        {
            mcs.zahraj_striekanie();
            LeanTween.delayedCall(0.3f, () =>  mcs.zahraj_hurt() );
        }
    }

    void znic_joint()
    {
        // Called from every tear branch in Update, so the order below is: sound, guts, joint
        // removal, child parts, then the movement phase.
        zahraj_zvuky();

        if (guts != null)
        {
            guts.gameObject.SetActive(true);
        }
        // The gut release waits _moje.random_range(0, 3) seconds, or 0.5 for the head. The
        // callback checks crevo_breakable again because it may be gone by then; destroying its
        // ConfigurableJoint frees the guts, every child named with "crevo" drops to mass 0.01, and
        // 0.2 s later cekuj_sucast_body reparents them.
        if(crevo_breakable != null)
        {
            float cas = _moje.random_range(0, 3);
            if(gameObject == head)
            {
                cas = .5f;
            }
            LeanTween.delayedCall(cas, () => {
                if (crevo_breakable != null)
                {
                    Destroy(crevo_breakable.GetComponent<ConfigurableJoint>());
                    Transform[] objekty = guts.GetComponentsInChildren<Transform>();
                    foreach (Transform t in objekty)
                    {
                        if (t.name.IndexOf("crevo") > -1)
                        {
                            t.GetComponent<Rigidbody>().mass = 0.01f;
                        }
                    }
                    LeanTween.delayedCall(.2f, () => {
                        cekuj_sucast_body();
                    });
                }
            });
        }

        // The spring and HingeJointTarget are turned off before the joint is destroyed (Destroy
        // takes effect at the end of the frame); the part is then flagged off the body, moved
        // under udy and tagged "ud".
        GetComponent<HingeJoint>().useSpring = false;
        GetComponent<HingeJointTarget>().enabled = false;
        Destroy(GetComponent<HingeJoint>());
        mimo_tela = true;
        transform.parent = udy;
        transform.tag = "ud";
        
        // Parts below the torn one keep their joints and dangle from it, but lose the spring and
        // are flagged off the body; hands also get a solid collider and angular drag 10.
        if (gameObject == front_arm_upper)
        {
            vypni_mrtvy_joint(front_arm_lower);
            vypni_mrtvy_joint(front_hand);
            front_hand.GetComponent<Collider>().isTrigger = false;
            front_hand.GetComponent<Rigidbody>().angularDrag = 10;
        }
        if (gameObject == front_arm_lower)
        {
            vypni_mrtvy_joint(front_hand);
            front_hand.GetComponent<Collider>().isTrigger = false;
            front_hand.GetComponent<Rigidbody>().angularDrag = 10;
        }
        if (gameObject == front_leg_upper)
        {
            vypni_mrtvy_joint(front_leg_lower);
            vypni_mrtvy_joint(front_foot_r);
        }
        if (gameObject == front_leg_lower)
        {
            vypni_mrtvy_joint(front_foot_r);
        }

        if (gameObject == back_arm_upper)
        {
            vypni_mrtvy_joint(back_arm_lower);
            vypni_mrtvy_joint(back_hand);
            back_hand.GetComponent<Collider>().isTrigger = false;
            back_hand.GetComponent<Rigidbody>().angularDrag = 10;
        }
        if (gameObject == back_arm_lower)
        {
            vypni_mrtvy_joint(back_hand);
            back_hand.GetComponent<Collider>().isTrigger = false;
            back_hand.GetComponent<Rigidbody>().angularDrag = 10;
        }
        if (gameObject == back_leg_upper)
        {
            vypni_mrtvy_joint(back_leg_lower);
            vypni_mrtvy_joint(back_foot_r);
        }
        if (gameObject == back_leg_lower)
        {
            vypni_mrtvy_joint(back_foot_r);
        }        

        // Refreshes the controller after the reparenting, so vyhodnot_zivot reads the updated
        // flags.
        mcs.refresni_pole_flip();

        vyhodnot_zivot();
    }

    /// <summary>
    /// Later checks overwrite faza_ochrnutia, so "vlacenie" beats "cupenie", which beats
    /// "chodenie", and with no match the phase is unchanged. Example: both lower arms and one foot
    /// lost gives "cupenie" and mrtvy. A torn front upper arm counts as a lost front lower arm,
    /// because vypni_mrtvy_joint flags it.
    /// </summary>
    void vyhodnot_zivot()
    {
        if(front_arm_lower.GetComponent<napatie_skript>().mimo_tela && back_arm_lower.GetComponent<napatie_skript>().mimo_tela)
        {
            mcs.faza_ochrnutia = "chodenie";
            mcs.mam_iba_jednu_ruku = true;
        }
        if(front_foot_r.GetComponent<napatie_skript>().mimo_tela || back_foot_r.GetComponent<napatie_skript>().mimo_tela)
        {
            mcs.faza_ochrnutia = "cupenie";
        }
        if(front_leg_lower.GetComponent<napatie_skript>().mimo_tela || back_leg_lower.GetComponent<napatie_skript>().mimo_tela)
        {
            mcs.faza_ochrnutia = "vlacenie";
        }
        if (front_leg_upper.GetComponent<napatie_skript>().mimo_tela && back_leg_upper.GetComponent<napatie_skript>().mimo_tela)
        {
            mcs.nemam_nohy = true;
        }
        if (front_arm_lower.GetComponent<napatie_skript>().mimo_tela && back_arm_lower.GetComponent<napatie_skript>().mimo_tela)
        {
            if (front_foot_r.GetComponent<napatie_skript>().mimo_tela || back_foot_r.GetComponent<napatie_skript>().mimo_tela)
            {
                mcs.mrtvy = true;
            }
        }
        // The static cupenie flips between 0 and 1 only when it disagrees with the phase, and each
        // flip makes the controller fall; "vlacenie" always sets 1, falls, and turns off the
        // springs on all six leg parts without detaching them.
        if (!mcs.mrtvy)
        {
            if (mcs.faza_ochrnutia == "chodenie" && move_controller_script.cupenie == 1)
            {
                move_controller_script.cupenie = 0;
                mcs.odpadni = true;
            }
            if (mcs.faza_ochrnutia == "cupenie" && move_controller_script.cupenie == 0)
            {
                move_controller_script.cupenie = 1;
                mcs.odpadni = true;
            }
            if (mcs.faza_ochrnutia == "vlacenie")
            {
                move_controller_script.cupenie = 1;
                mcs.odpadni = true;
                vypni_mrtvy_joint_ochrnutie(front_leg_upper);
                vypni_mrtvy_joint_ochrnutie(front_leg_lower);
                vypni_mrtvy_joint_ochrnutie(front_foot_r);
                vypni_mrtvy_joint_ochrnutie(back_leg_upper);
                vypni_mrtvy_joint_ochrnutie(back_leg_lower);
                vypni_mrtvy_joint_ochrnutie(back_foot_r);
            }
        }
        mcs.refresni_pole_flip();
    }

    /// <summary>
    /// Skips a part whose HingeJoint is already gone, e.g. one that tore itself in an earlier
    /// frame; otherwise go must also carry HingeJointTarget and napatie_skript.
    /// </summary>
    void vypni_mrtvy_joint(GameObject go)
    {
        if(go.GetComponent<HingeJoint>() == null)
        {
            return;
        }
        go.GetComponent<HingeJointTarget>().enabled = false;
        go.GetComponent<HingeJoint>().useSpring = false;
        go.GetComponent<napatie_skript>().mimo_tela = true;
        go.transform.parent = udy;
        go.tag = "ud";
    }
    
    /// <summary>
    /// Same spring release as vypni_mrtvy_joint, but the part stays on the body: not flagged,
    /// reparented or retagged.
    /// </summary>
    void vypni_mrtvy_joint_ochrnutie(GameObject go)
    {
        if (go.GetComponent<HingeJoint>() == null)
        {
            return;
        }
        go.GetComponent<HingeJointTarget>().enabled = false;
        go.GetComponent<HingeJoint>().useSpring = false;
    }
}
