using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Controller of the player character (Panko) ragdoll: movement, jumps and crouching, its state
/// flags and per-run counters, the ragdoll part references and its sounds.
/// </summary>
public class move_controller_script : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last jump.
    /// </summary>
    public static float cas_po_skoku;
    /// <summary>
    /// 0 = standing, 1 = crouched.
    /// </summary>
    public static int cupenie;
    public static bool facing_right = true;
    public static bool padanie;
    public static bool spadnuty;
    public static bool vstavanie;
    public static bool vysenie;
    public static bool zostan_stat;
    // Counters for the level challenges.
    public static int pocet_skokov;
    public static int pocet_vybuchov;
    public static int pocet_rozbiti;
    /// <summary>
    /// Ragdoll parts mirrored when the facing changes; rebuilt by refresni_pole_flip.
    /// </summary>
    public static List<GameObject> pole_flip = new List<GameObject>();
    /// <summary>
    /// Vehicle parts with colliders.
    /// </summary>
    public static List<GameObject> pole_bike = new List<GameObject>();

    public GameObject head_rag;
    public GameObject torso_rag;
    public GameObject front_arm_upper_rag;
    public GameObject front_arm_lower_rag;
    public GameObject front_hand_rag;
    public GameObject back_arm_upper_rag;
    public GameObject back_arm_lower_rag;
    public GameObject back_hand_rag;
    public GameObject front_leg_upper_rag;
    public GameObject front_leg_lower_rag;
    public GameObject front_foot_rag;
    public GameObject back_leg_upper_rag;
    public GameObject back_leg_lower_rag;
    public GameObject back_foot_rag;
    public Transform torso_trans;
    public CapsuleCollider cap;
    public Animator anim;
    /// <summary>
    /// Intestine pieces, each with crevo_skript and a Rigidbody.
    /// </summary>
    public List<GameObject> pole_creva = new List<GameObject>();
    public float torso_zivot = 100;
    /// <summary>
    /// Current horizontal move.
    /// </summary>
    public float move;
    /// <summary>
    /// On a vehicle.
    /// </summary>
    public bool bike;
    public bool mrtvy;
    public bool odpadni;
    public bool do_poklaku;
    /// <summary>
    /// Way of moving when injured: "chodenie", "cupenie" or "vlacenie".
    /// </summary>
    public string faza_ochrnutia = "chodenie";
    public bool mam_iba_jednu_ruku;
    public bool nemam_nohy;
    public bool nutene_move;
    public bool moznost_zmenit_facing = true;
    public bool pocitaj_napo = true;

    // Speeds of walking, of walking crouched, of dragging the legs and of crawling without legs,
    // and the upward speed a jump gives.
    private float rychlost_chodze = 4;
    private float rychlost_cupenia = 2;
    private float rychlost_vlacenia = 1;
    private float rychlost_bez_noh = 0.5f;
    private float sila_skoku = 10;
    // The jump animation lasts this long; the next jump waits for its end.
    private float doba_skoku = 0.8f;
    // Seconds on the ground after a knock-down (on the knees: shorter), then seconds getting up.
    private float doba_lezania = 1.5f;
    private float doba_poklaku = 0.5f;
    private float doba_vstavania = 0.5f;

    Rigidbody rb;
    _ovladanie ovladanie;
    PlaySound ps;
    float cas_spadnutia;
    float doba_na_zemi;
    bool fail_ohlaseny;
    // The facing the parts are mirrored to now.
    bool otoceny_vpravo = true;

    void Start()
    {
        // The statics outlive a scene load, so every level starts its counters and states afresh.
        pocet_skokov = 0;
        pocet_vybuchov = 0;
        pocet_rozbiti = 0;
        cas_po_skoku = 0;
        cupenie = 0;
        facing_right = true;
        padanie = spadnuty = vstavanie = vysenie = zostan_stat = false;

        rb = GetComponent<Rigidbody>();
        // Scenes without the on-screen controls (the menu) leave the hero standing.
        GameObject o = GameObject.Find("Canvas/ovladanie");
        if (o != null)
        {
            ovladanie = o.GetComponent<_ovladanie>();
        }
        refresni_pole_flip();
        nastav_typ();
        anim.Play("panko01_idle");
    }

    void Update()
    {
        cas_po_skoku += Time.deltaTime;
        if (torso_zivot <= 0)
        {
            mrtvy = true;
        }
        if (mrtvy)
        {
            umri();
            return;
        }
        if (odpadni)
        {
            odpadni = false;
            spadni();
        }
        if (spadnuty)
        {
            vstavaj();
            return;
        }
        if (bike || nutene_move)
        {
            return;
        }

        // Read before crouching is handled, so Up that stands the hero up does not jump.
        bool skok = ovladanie != null && ovladanie.gameObject.activeInHierarchy && !_game.failed_vybehlo && ovladanie.jump_down;
        Vector2 joy = ovladanie != null ? ovladanie.joystick01_vec() : Vector2.zero;

        // y is -0.9 to crouch and 0.9 to stand up; the press is used up here. Only an unhurt hero
        // stands up: with a foot or a lower leg off he stays low.
        if (joy.y < 0 && cupenie == 0)
        {
            cupenie = 1;
            ovladanie.pose_down = false;
        }
        else if (joy.y > 0 && cupenie == 1)
        {
            if (faza_ochrnutia == "chodenie")
            {
                cupenie = 0;
            }
            ovladanie.pose_down = false;
        }

        move = joy.x;
        if (move != 0 && (move > 0) != facing_right && moznost_zmenit_facing)
        {
            facing_right = move > 0;
            refresni_pole_flip();
            nastav_novy_facing();
        }

        float rychlost = rychlost_chodze;
        if (cupenie == 1) rychlost = rychlost_cupenia;
        if (faza_ochrnutia == "vlacenie") rychlost = rychlost_vlacenia;
        if (nemam_nohy) rychlost = rychlost_bez_noh;
        Vector3 v = rb.velocity;
        v.x = move * rychlost;

        bool skace = anim.GetCurrentAnimatorStateInfo(0).IsName("panko01_skok");
        if (skace && cas_po_skoku > doba_skoku)
        {
            anim.Play("panko01_idle");
            skace = false;
        }
        if (skok && !skace && cupenie == 0 && faza_ochrnutia == "chodenie" && !nemam_nohy)
        {
            v.y = sila_skoku;
            pocet_skokov++;
            cas_po_skoku = 0;
            anim.Play("panko01_skok");
        }
        rb.velocity = v;
        padanie = v.y < -1;
    }

    /// <summary>
    /// Knocks the hero down: he stops and his legs go limp until he gets up. On the knees
    /// (do_poklaku) he is down for a shorter time and stays crouched; with both lower arms off
    /// getting up takes twice as long.
    /// </summary>
    void spadni()
    {
        spadnuty = true;
        vstavanie = false;
        cas_spadnutia = 0;
        move = 0;
        doba_na_zemi = do_poklaku ? doba_poklaku : doba_lezania;
        if (mam_iba_jednu_ruku)
        {
            doba_na_zemi *= 2;
        }
        if (do_poklaku)
        {
            cupenie = 1;
            do_poklaku = false;
        }
        aktivuj_nohy(false);
        aktivuj_chodidla(false);
        rb.velocity = new Vector3(0, rb.velocity.y, 0);
    }

    void vstavaj()
    {
        cas_spadnutia += Time.deltaTime;
        if (cas_spadnutia < doba_na_zemi)
        {
            return;
        }
        vstavanie = true;
        if (cas_spadnutia < doba_na_zemi + doba_vstavania)
        {
            return;
        }
        vstavanie = false;
        spadnuty = false;
        aktivuj_nohy(true);
        aktivuj_chodidla(true);
    }

    /// <summary>
    /// The dead hero goes limp and stops; the level fails once, unless it has already ended.
    /// </summary>
    void umri()
    {
        move = 0;
        if (fail_ohlaseny)
        {
            return;
        }
        fail_ohlaseny = true;
        hj_target_enabled(false, 0, false);
        rb.velocity = new Vector3(0, rb.velocity.y, 0);
        if (!_game.failed_vybehlo && !_game.well_done_vybehlo)
        {
            Camera.main.GetComponent<_game>().failed_prid();
        }
    }

    /// <summary>
    /// Switches the drivers of an attached part: its animation target and its joint spring. While
    /// the hero drags his legs they stay limp.
    /// </summary>
    void prepni(GameObject cast, bool zapni)
    {
        if (cast == null || cast.tag != "koncatina" || cast.GetComponent<HingeJoint>() == null)
        {
            return;
        }
        if (zapni && faza_ochrnutia == "vlacenie" && (cast.name.IndexOf("leg") > -1 || cast.name.IndexOf("foot") > -1))
        {
            return;
        }
        cast.GetComponent<HingeJointTarget>().enabled = zapni;
        cast.GetComponent<HingeJoint>().useSpring = zapni;
    }

    public void aktivuj_chodidla(bool aktivuj)
    {
        prepni(front_foot_rag, aktivuj);
        prepni(back_foot_rag, aktivuj);
    }

    public void aktivuj_nohy(bool aktivuj)
    {
        prepni(front_leg_upper_rag, aktivuj);
        prepni(front_leg_lower_rag, aktivuj);
        prepni(back_leg_upper_rag, aktivuj);
        prepni(back_leg_lower_rag, aktivuj);
    }

    /// <summary>
    /// Enables or disables the HingeJointTarget limb drivers of every attached part (the other two
    /// arguments are not used here).
    /// </summary>
    public void hj_target_enabled(bool zapnute, float hodnota, bool prepinac)
    {
        foreach (Transform t in transform)
        {
            prepni(t.gameObject, zapnute);
        }
    }

    /// <summary>
    /// Applies facing_right to the ragdoll: the attached parts (pole_flip) are mirrored about the
    /// hero, once per change of facing.
    /// </summary>
    public void nastav_novy_facing()
    {
        if (otoceny_vpravo == facing_right)
        {
            return;
        }
        otoceny_vpravo = facing_right;
        foreach (GameObject g in pole_flip)
        {
            Transform t = g.transform;
            t.localPosition = new Vector3(-t.localPosition.x, t.localPosition.y, t.localPosition.z);
            t.localScale = new Vector3(-t.localScale.x, t.localScale.y, t.localScale.z);
            t.localRotation = Quaternion.Euler(0, 0, -t.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Applies the hero chosen in _menu.typ to the parts that carry typ_skript.
    /// </summary>
    public void nastav_typ()
    {
        foreach (GameObject g in new[] { head_rag, torso_rag, front_foot_rag, back_foot_rag })
        {
            if (g != null && g.GetComponent<typ_skript>() != null)
            {
                g.GetComponent<typ_skript>().nastav_typ();
            }
        }
    }

    /// <summary>
    /// Rebuilds pole_flip from the parts still attached (tag "koncatina") that have a collider.
    /// </summary>
    public void refresni_pole_flip()
    {
        pole_flip.Clear();
        foreach (Transform t in transform)
        {
            if (t.tag == "koncatina" && t.GetComponent<Collider>() != null)
            {
                pole_flip.Add(t.gameObject);
            }
        }
    }

    public void zahraj_blood()
    {
        zahraj("krvacanie01");
    }

    public void zahraj_hurt()
    {
        zahraj("bolest01");
    }

    public void zahraj_kost()
    {
        zahraj("kost01");
    }

    public void zahraj_striekanie()
    {
        zahraj("striekanie01");
    }

    public void zahraj_zvuk_kroku()
    {
        zahraj("krok01");
    }

    /// <summary>
    /// Plays one of the hero's sounds through the PlaySound on head/gramec.
    /// </summary>
    void zahraj(string meno)
    {
        if (ps == null)
        {
            ps = head_rag.transform.Find("gramec").GetComponent<PlaySound>();
        }
        ps.zahraj_shot(meno);
    }
}
