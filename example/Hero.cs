// The hero "panko" and its on-screen controls, built as the Unity prefab and the level's Canvas hold
// them: the objects and components the scripts look up by name. Call these inside the caller's
// Host.Build (or Host.RegisterPrefab), so Awake runs after the fields are set.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Hero
{
    // The parts, each after its parent part (the joint's connected body), and their local positions
    // under ragdoll_panko.
    static readonly string[] mena =
    {
        "torso", "head", "front_arm_upper", "front_arm_lower", "front_hand", "back_arm_upper", "back_arm_lower", "back_hand",
        "front_leg_upper", "front_leg_lower", "front_foot_r", "back_leg_upper", "back_leg_lower", "back_foot_r"
    };
    static readonly Dictionary<string, string> rodic = new Dictionary<string, string>
    {
        { "head", "torso" }, { "torso", "ragdoll_panko" },
        { "front_arm_upper", "torso" }, { "front_arm_lower", "front_arm_upper" }, { "front_hand", "front_arm_lower" },
        { "back_arm_upper", "torso" }, { "back_arm_lower", "back_arm_upper" }, { "back_hand", "back_arm_lower" },
        { "front_leg_upper", "torso" }, { "front_leg_lower", "front_leg_upper" }, { "front_foot_r", "front_leg_lower" },
        { "back_leg_upper", "torso" }, { "back_leg_lower", "back_leg_upper" }, { "back_foot_r", "back_leg_lower" }
    };
    static readonly Dictionary<string, Vector3> poloha = new Dictionary<string, Vector3>
    {
        { "head", new Vector3(0, 1.3f, 0) }, { "torso", Vector3.zero },
        { "front_arm_upper", new Vector3(0.1f, 0.5f, 0) }, { "front_arm_lower", new Vector3(0.1f, -0.2f, 0) }, { "front_hand", new Vector3(0.1f, -0.8f, 0) },
        { "back_arm_upper", new Vector3(-0.1f, 0.5f, 0) }, { "back_arm_lower", new Vector3(-0.1f, -0.2f, 0) }, { "back_hand", new Vector3(-0.1f, -0.8f, 0) },
        { "front_leg_upper", new Vector3(0.1f, -1.1f, 0) }, { "front_leg_lower", new Vector3(0.1f, -2f, 0) }, { "front_foot_r", new Vector3(0.25f, -2.8f, 0) },
        { "back_leg_upper", new Vector3(-0.1f, -1.1f, 0) }, { "back_leg_lower", new Vector3(-0.1f, -2f, 0) }, { "back_foot_r", new Vector3(-0.05f, -2.8f, 0) }
    };
    // Blood sprites each part shows when a limb tears off (napatie_skript, sip_skript).
    static readonly Dictionary<string, string[]> krv = new Dictionary<string, string[]>
    {
        { "head", new[] { "krv" } },
        { "torso", new[] { "krv_neck", "krv01", "krv_arm", "krv03", "krv02", "krv_leg", "krv04" } },
        { "front_arm_upper", new[] { "krv_torso", "krv_arm" } }, { "back_arm_upper", new[] { "krv_torso", "krv_arm" } },
        { "front_arm_lower", new[] { "krv_arm", "krv_hand" } }, { "back_arm_lower", new[] { "krv_arm", "krv_hand" } },
        { "front_hand", new[] { "krv" } }, { "back_hand", new[] { "krv" } },
        { "front_leg_upper", new[] { "krv_torso", "krv_leg" } }, { "back_leg_upper", new[] { "krv_torso", "krv_leg" } },
        { "front_leg_lower", new[] { "krv_leg", "krv_foot" } }, { "back_leg_lower", new[] { "krv_leg", "krv_foot" } },
        { "front_foot_r", new[] { "krv" } }, { "back_foot_r", new[] { "krv" } }
    };
    /// <summary>The sounds on head/gramec: the hero's own (move_controller_script) and the arrow's (sip_skript).</summary>
    static readonly string[] zvuky = { "krvacanie01", "bolest01", "kost01", "striekanie01", "krok01", "arrow01" };

    /// <summary>
    /// Builds "panko": ragdoll_panko (move_controller_script, Rigidbody, CapsuleCollider) with the
    /// fourteen parts under it, the animated skeleton the joints follow (Animator and
    /// pankoControllerScript, which receives the animation events), and the containers "udy" (torn-off limbs) and "guts_v_pankovi". Returns the root.
    /// </summary>
    public static GameObject Build(Vector3 position)
    {
        GameObject panko = new GameObject("panko");
        panko.transform.position = position;
        GameObject rag = Scenes.Node("ragdoll_panko", panko.transform, position.x, position.y, position.z);
        Rigidbody rag_rb = rag.AddComponent<Rigidbody>();
        rag_rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        rag_rb.drag = 2;
        CapsuleCollider cap = rag.AddComponent<CapsuleCollider>();
        cap.center = new Vector3(0, -1.88f, 0);
        cap.height = 3.8f;
        move_controller_script mcs = rag.AddComponent<move_controller_script>();
        GameObject cupacik = Scenes.Node("cupacik", rag.transform, 0, 0);
        cupacik.transform.localPosition = new Vector3(0, -2, 0);
        cupacik.AddComponent<BoxCollider>();
        cupacik.SetActive(false);
        GameObject animacia = Scenes.Node("animacia", rag.transform, position.x, position.y, position.z);
        Animator anim = animacia.AddComponent<Animator>();
        animacia.AddComponent<pankoControllerScript>();
        Scenes.Node("udy", panko.transform, position.x, position.y, position.z);
        Scenes.Node("guts_v_pankovi", panko.transform, position.x, position.y, position.z);

        Dictionary<string, GameObject> casti = new Dictionary<string, GameObject> { { "ragdoll_panko", rag } };
        int poradie = 0;
        foreach (string meno in mena)
        {
            GameObject g = Scenes.Node(meno, rag.transform, 0, 0);
            g.transform.localPosition = poloha[meno];
            g.tag = "koncatina";
            g.AddComponent<SpriteRenderer>().sortingOrder = poradie += 10;
            g.AddComponent<Rigidbody>();
            BoxCollider bc = g.AddComponent<BoxCollider>();
            bc.size = new Vector3(0.3f, 0.6f, 0.3f);
            // Attached hands are triggers; napatie_skript makes a torn-off hand solid.
            bc.isTrigger = meno.EndsWith("hand");
            HingeJoint hj = g.AddComponent<HingeJoint>();
            hj.connectedBody = casti[rodic[meno]].GetComponent<Rigidbody>();
            hj.axis = Vector3.forward;
            hj.useLimits = true;
            hj.limits = new JointLimits { min = -90, max = 90 };
            hj.useSpring = true;
            hj.spring = new JointSpring { spring = 500, damper = 30 };
            HingeJointTarget hjt = g.AddComponent<HingeJointTarget>();
            hjt.hj = hj;
            hjt.target = Scenes.Node(meno + "_anim", animacia.transform, 0, 0).transform;
            hjt.target.localPosition = poloha[meno];
            hjt.z = true;
            if (meno != "torso")
            {
                g.AddComponent<napatie_skript>();
            }
            g.AddComponent<dotyk_koncatina>();
            foreach (string k in krv[meno])
            {
                Sprite(g, k, poradie + 1).SetActive(false);
            }
            casti[meno] = g;
        }
        casti["torso"].AddComponent<dotyk_drtenie>();

        GameObject head = casti["head"];
        for (int i = 1; i <= 6; i++)
        {
            Sprite(head, "head_oko0" + i, 0).SetActive(false);
        }
        Vector3 h = head.transform.position;
        GameObject gramec = Scenes.Node("gramec", head.transform, h.x, h.y, h.z);
        gramec.AddComponent<PlaySound>();
        foreach (string z in zvuky)
        {
            Scenes.Node(z, gramec.transform, h.x, h.y, h.z).AddComponent<AudioSource>().clip = new AudioClip(z, 0.5f);
        }
        foreach (string meno in new[] { "head", "torso", "front_foot_r", "back_foot_r" })
        {
            typ_skript ts = casti[meno].AddComponent<typ_skript>();
            ts.obr = new Sprite[6];
            for (int i = 0; i < 6; i++)
            {
                ts.obr[i] = new Sprite(meno + "0" + (i + 1));
            }
        }

        // Guts of the front upper leg: shown when it tears off; the breakable piece snaps later.
        GameObject guts = Sprite(casti["front_leg_upper"], "guts", 0);
        foreach (string meno in new[] { "crevo_breakable_suc", "crevo01" })
        {
            GameObject crevo = Sprite(guts, meno, 0);
            crevo.AddComponent<Rigidbody>();
            crevo.AddComponent<crevo_skript>().pripojene_body = meno == "crevo01" ? casti["torso"].GetComponent<Rigidbody>() : casti["front_leg_upper"].GetComponent<Rigidbody>();
            mcs.pole_creva.Add(crevo);
        }
        guts.transform.Find("crevo_breakable_suc").gameObject.AddComponent<ConfigurableJoint>().connectedBody = casti["front_leg_upper"].GetComponent<Rigidbody>();
        guts.SetActive(false);

        mcs.head_rag = head;
        mcs.torso_rag = casti["torso"];
        mcs.front_arm_upper_rag = casti["front_arm_upper"];
        mcs.front_arm_lower_rag = casti["front_arm_lower"];
        mcs.front_hand_rag = casti["front_hand"];
        mcs.back_arm_upper_rag = casti["back_arm_upper"];
        mcs.back_arm_lower_rag = casti["back_arm_lower"];
        mcs.back_hand_rag = casti["back_hand"];
        mcs.front_leg_upper_rag = casti["front_leg_upper"];
        mcs.front_leg_lower_rag = casti["front_leg_lower"];
        mcs.front_foot_rag = casti["front_foot_r"];
        mcs.back_leg_upper_rag = casti["back_leg_upper"];
        mcs.back_leg_lower_rag = casti["back_leg_lower"];
        mcs.back_foot_rag = casti["back_foot_r"];
        mcs.torso_trans = casti["torso"].transform;
        mcs.cap = cap;
        mcs.anim = anim;
        return panko;
    }

    /// <summary>
    /// Builds "ovladanie" under the Canvas: _ovladanie with its buttons (left, right, jump, pose,
    /// tilt left and right, each with its icon "obr"), and a SwipeManager beside it. Returns ovladanie.
    /// </summary>
    public static GameObject BuildControls(Transform canvas)
    {
        // Made first, so its Update reports a swipe before _ovladanie reads it in the same frame.
        Scenes.Ui<SwipeManager>("swipe_manager", canvas);
        Transform ovladanie = Scenes.Rect("ovladanie", canvas);
        foreach (string meno in new[] { "left_btn", "right_btn", "jump_btn", "pose_btn", "tilt_left_btn", "tilt_right_btn" })
        {
            Scenes.Ui<Image>("obr", Scenes.Ui<Image>(meno, ovladanie).transform);
        }
        Scenes.Ui<Image>("vypln", ovladanie.Find("pose_btn/obr"));
        ovladanie.gameObject.AddComponent<_ovladanie>();
        return ovladanie.gameObject;
    }

    static GameObject Sprite(GameObject parent, string name, int order)
    {
        Vector3 p = parent.transform.position;
        GameObject g = Scenes.Node(name, parent.transform, p.x, p.y, p.z);
        g.AddComponent<SpriteRenderer>().sortingOrder = order;
        return g;
    }
}
