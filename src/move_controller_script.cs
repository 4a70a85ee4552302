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

    public void aktivuj_chodidla(bool aktivuj)
    {
    }

    public void aktivuj_nohy(bool aktivuj)
    {
    }

    /// <summary>
    /// Enables or disables the HingeJointTarget limb drivers.
    /// </summary>
    public void hj_target_enabled(bool zapnute, float hodnota, bool prepinac)
    {
    }

    /// <summary>
    /// Applies facing_right to the ragdoll.
    /// </summary>
    public void nastav_novy_facing()
    {
    }

    /// <summary>
    /// Applies the hero chosen in _menu.typ.
    /// </summary>
    public void nastav_typ()
    {
    }

    public void refresni_pole_flip()
    {
    }

    public void zahraj_blood()
    {
    }

    public void zahraj_hurt()
    {
    }

    public void zahraj_kost()
    {
    }

    public void zahraj_striekanie()
    {
    }

    public void zahraj_zvuk_kroku()
    {
    }
}
