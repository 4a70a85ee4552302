using UnityEngine;

/// <summary>
/// Bicycle: the rider gets on and off it. Near the seat the hint arrow shows and a press of the
/// highlighted pose button mounts; a second press dismounts. While mounted the stick turns the
/// wheels and the tilt buttons lean the frame. pogo_skript is the model for all of it. The cart
/// (cart_skript) and the segway (segway_skript) are ridden the same way and derive from this.
/// </summary>
public class bike_skript : MonoBehaviour
{
    /// <summary>
    /// A rider is on the vehicle.
    /// </summary>
    public bool obsadeny;

    // The five joints on the frame, each with the rider part it holds and the limb chain that
    // must be whole for it: handlebars for the hands, the seat for the torso, pedals for the feet.
    string[] mena_jointov = { "front_riaditko_joint", "back_riaditko_joint", "sedatko_joint", "front_pedal_joint", "back_pedal_joint" };
    string[] mena_casti = { "front_hand", "back_hand", "torso", "front_foot_r", "back_foot_r" };

    GameObject panko;
    Rigidbody ragdoll_panko;
    move_controller_script mc;
    GameObject kostra;
    Rigidbody kostra_rb;
    GameObject[] jointy = new GameObject[5];
    Vector3[] povodne_polohy = new Vector3[5];
    Rigidbody[] casti = new Rigidbody[5];
    GameObject[][] retaze;
    Transform front_pedal_bod;
    Transform back_pedal_bod;
    Transform ragdoll_bike;
    GameObject sipka;
    bool sipka_ukazana;
    bool zvyraznil;
    ragdoll_bike_collider_dotyk ragdoll_bike_collider_dotyk;
    _ovladanie ovladanie;
    RectTransform pose_btn_vypln;
    bool moznost_nasadnut = true;

    /// <summary>
    /// The vehicle's name in the hints: "bike", "cart", "segway".
    /// </summary>
    protected virtual string meno_vozidla()
    {
        return "bike";
    }

    /// <summary>
    /// The wheels the stick drives.
    /// </summary>
    protected virtual string[] kolesa()
    {
        return new string[] { "koleso01", "koleso02" };
    }

    /// <summary>
    /// A broken wheel keeps the rider from getting on; the bike has no such lock.
    /// </summary>
    protected virtual bool rozbity()
    {
        return false;
    }

    void Start()
    {
        panko = GameObject.Find("panko");
        ragdoll_panko = panko.transform.Find("ragdoll_panko").GetComponent<Rigidbody>();
        mc = ragdoll_panko.GetComponent<move_controller_script>();
        kostra = transform.Find("kostra").gameObject;
        kostra_rb = kostra.GetComponent<Rigidbody>();
        for (int i = 0; i < 5; i++)
        {
            jointy[i] = kostra.transform.Find(mena_jointov[i]).gameObject;
            casti[i] = ragdoll_panko.transform.Find(mena_casti[i]).GetComponent<Rigidbody>();
            povodne_polohy[i] = jointy[i].transform.localPosition;
            // The joints wait inactive until someone mounts.
            jointy[i].SetActive(false);
        }
        retaze = new GameObject[][]
        {
            new GameObject[] { mc.front_arm_upper_rag, mc.front_arm_lower_rag, mc.front_hand_rag },
            new GameObject[] { mc.back_arm_upper_rag, mc.back_arm_lower_rag, mc.back_hand_rag },
            new GameObject[] { mc.torso_rag },
            new GameObject[] { mc.front_leg_upper_rag, mc.front_leg_lower_rag, mc.front_foot_rag },
            new GameObject[] { mc.back_leg_upper_rag, mc.back_leg_lower_rag, mc.back_foot_rag },
        };
        Transform pedale = transform.Find("pedale");
        front_pedal_bod = pedale.Find("front_pedal/bod");
        back_pedal_bod = pedale.Find("back_pedal/bod");
        ragdoll_bike = kostra.transform.Find("ragdoll_bike");
        ragdoll_bike_collider_dotyk = ragdoll_bike.Find("ragdoll_bike_collider").GetComponent<ragdoll_bike_collider_dotyk>();
        sipka = kostra.transform.Find("sipka/sipka01").gameObject;
        LeanTween.alpha(sipka, 0, 0);

        ovladanie = GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>();
        pose_btn_vypln = ovladanie.transform.Find("pose_btn/obr/vypln").GetComponent<RectTransform>();

        // A rider starting within 3 units of the seat is put on without a press.
        if (vzdialenost_od_sedadla() < 3f)
        {
            zastav_a_nasadni();
        }
    }

    /// <summary>
    /// Distance of the rider's torso from the seat joint (jointy[2]).
    /// </summary>
    float vzdialenost_od_sedadla()
    {
        return Vector2.Distance(mc.torso_trans.position, jointy[2].transform.position);
    }

    /// <summary>
    /// Stops the rider in the idle pose and mounts him 0.15 s later.
    /// </summary>
    void zastav_a_nasadni()
    {
        ragdoll_panko.velocity = new Vector3(0, ragdoll_panko.velocity.y, 0);
        mc.nutene_move = true;
        mc.anim.Play("panko01_idle");
        LeanTween.delayedCall(0.15f, () =>
        {
            nasadni_na_bike();
        });
    }

    void Update()
    {
        float vzdialenost = vzdialenost_od_sedadla();

        // The hint shows once when the rider comes within 3 units and can get on. The pose button
        // highlight this vehicle set goes when the rider is off and away from the seat.
        if (ragdoll_bike_collider_dotyk.pocet_dotykov == 0 && !obsadeny && !mc.mrtvy && !mc.bike && !rozbity() && !sipka_ukazana && vzdialenost < 3f)
        {
            sipka_ukazana = true;
            zvyraznil = true;
            _ovladanie.pose_btn_vyfarbeny = true;
            LeanTween.alpha(sipka, 1, 1f);
            LeanTween.cancel(pose_btn_vypln);
            LeanTween.alpha(pose_btn_vypln, 0.6f, 0.1f);
        }
        if (!obsadeny && zvyraznil && vzdialenost > 3f)
        {
            if (sipka_ukazana)
            {
                LeanTween.alpha(sipka, 0, 1f);
            }
            sipka_ukazana = false;
            zvyraznil = false;
            _ovladanie.pose_btn_vyfarbeny = false;
            LeanTween.cancel(pose_btn_vypln);
            LeanTween.alpha(pose_btn_vypln, 0, 0.2f);
        }

        // The press is used up at once, also while mounting is not allowed, so it is not kept for
        // later. After 0.2 s, with the mount zone switched off and on, only what touches it then
        // blocks the mount.
        if (!obsadeny && !mc.bike && ovladanie.pose_down && _ovladanie.pose_btn_vyfarbeny && vzdialenost < 3f)
        {
            ovladanie.pose_down = false;
            if (!mc.mrtvy && !_game.well_done_vybehlo && !_game.failed_vybehlo && moznost_nasadnut)
            {
                nasadni_po_kontrole();
            }
        }

        if (obsadeny && !_game.well_done_vybehlo && !_game.failed_vybehlo && ovladanie.pose_down && _ovladanie.pose_btn_vyfarbeny)
        {
            ovladanie.pose_down = false;
            vysadni_z_biku();
            return;
        }

        if (mc.mrtvy)
        {
            vysadni_z_biku();
        }

        // A limb lost while riding lets go of its handle or pedal at once.
        for (int i = 0; i < 5; i++)
        {
            if (!cela_retaz(retaze[i]))
            {
                jointy[i].SetActive(false);
            }
        }
    }

    void FixedUpdate()
    {
        if (obsadeny && !_game.well_done_vybehlo && !_game.failed_vybehlo)
        {
            Vector2 vec = ovladanie.joystick01_vec();
            // The stick turns the wheels by their hinge motors; a broken-off wheel has no joint.
            foreach (string meno in kolesa())
            {
                HingeJoint hj = transform.Find(meno).GetComponent<HingeJoint>();
                if (hj != null)
                {
                    JointMotor jm = hj.motor;
                    jm.targetVelocity = -vec.x * 1000;
                    jm.force = 100;
                    hj.motor = jm;
                    hj.useMotor = vec.x != 0;
                }
            }
            // Tilt left (y -0.9) leans the frame back, tilt right leans it forward.
            if (vec.y != 0)
            {
                kostra_rb.angularVelocity = Vector3.forward * -vec.y * 4.5f;
            }
        }

        if (obsadeny && mc.torso_zivot <= 0)
        {
            mc.mrtvy = true;
        }
    }

    /// <summary>
    /// Switches the mount zone off and on, then mounts 0.35 s later unless something touches the
    /// zone or a wheel is broken.
    /// </summary>
    void nasadni_po_kontrole()
    {
        ragdoll_bike_collider_dotyk.GetComponent<Collider>().enabled = false;
        ragdoll_bike_collider_dotyk.pocet_dotykov = 0;
        LeanTween.delayedCall(0.1f, () =>
        {
            ragdoll_bike_collider_dotyk.GetComponent<Collider>().enabled = true;
        });
        LeanTween.delayedCall(0.2f, () =>
        {
            if (ragdoll_bike_collider_dotyk.pocet_dotykov > 0)
            {
                Camera.main.GetComponent<_game>().ukaz_napovedu(meno_vozidla() + " is blocked!");
                return;
            }
            if (rozbity())
            {
                Camera.main.GetComponent<_game>().ukaz_napovedu(meno_vozidla() + " destroyed!");
                return;
            }
            // The rider's pose on the vehicle faces right.
            move_controller_script.facing_right = true;
            mc.refresni_pole_flip();
            mc.nastav_novy_facing();
            zastav_a_nasadni();
        });
    }

    bool na_tele(GameObject cast)
    {
        napatie_skript ns = cast.GetComponent<napatie_skript>();
        return ns == null || !ns.mimo_tela;
    }

    bool cela_retaz(GameObject[] retaz)
    {
        foreach (GameObject cast in retaz)
        {
            if (!na_tele(cast))
            {
                return false;
            }
        }
        return true;
    }

    void nasadni_na_bike()
    {
        // mc.bike stays true for 0.5 s after a dismount, which keeps a late callback from
        // mounting twice.
        if (mc.bike)
        {
            return;
        }

        _ovladanie.pose_btn_vyfarbeny = true;
        zvyraznil = true;
        ovladanie.zapni_ovladanie_tilt(true);
        mc.bike = true;
        LeanTween.cancel(sipka);
        LeanTween.alpha(sipka, 0, 0.5f);
        sipka_ukazana = false;
        ragdoll_panko.transform.Find("cupacik").gameObject.SetActive(false);
        mc.cap.center = Vector3.zero;
        mc.cap.enabled = false;
        ragdoll_panko.drag = 0;
        GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -50;
        obsadeny = true;

        // The rider takes the riding pose of "kostra/ragdoll_bike", limb by limb for those still
        // on the body, and the feet go onto the pedals.
        _moje.kopiruj_transform(mc.gameObject, ragdoll_bike.gameObject);
        foreach (GameObject[] retaz in retaze)
        {
            foreach (GameObject cast in retaz)
            {
                Transform poza = ragdoll_bike.Find(cast.name);
                if (poza != null && na_tele(cast))
                {
                    _moje.kopiruj_transform(cast, poza.gameObject);
                }
            }
        }
        Transform poza_hlavy = ragdoll_bike.Find(mc.head_rag.name);
        if (poza_hlavy != null && na_tele(mc.head_rag))
        {
            _moje.kopiruj_transform(mc.head_rag, poza_hlavy.gameObject);
        }
        jointy[3].transform.position = front_pedal_bod.position;
        jointy[4].transform.position = back_pedal_bod.position;

        ragdoll_panko.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        mc.hj_target_enabled(false, 0, false);
        mc.enabled = false;

        for (int i = 0; i < 5; i++)
        {
            jointy[i].GetComponent<HingeJoint>().connectedBody = casti[i];
            if (cela_retaz(retaze[i]))
            {
                jointy[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Gets the rider off the vehicle.
    /// </summary>
    public void vysadni_z_biku()
    {
        // Nobody to put off: a saw or a strained joint may call this on an empty vehicle.
        if (!obsadeny)
        {
            return;
        }
        _ovladanie.tilt_left_down = false;
        _ovladanie.tilt_right_down = false;
        ovladanie.zapni_ovladanie_tilt(false);
        mc.nutene_move = false;
        obsadeny = false;
        float angle_z = _moje.uhol_inspector(kostra).z;

        // Mounting again is locked for 2 s.
        moznost_nasadnut = false;
        LeanTween.delayedCall(panko, 2f, () =>
        {
            moznost_nasadnut = true;
        });

        GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = -999;
        mc.anim.speed = 1;
        mc.cap.enabled = true;
        ragdoll_panko.drag = 2;
        LeanTween.delayedCall(0.5f, () =>
        {
            mc.bike = false;
        });

        // The joints let go first and then go back to their places on the frame.
        for (int i = 0; i < 5; i++)
        {
            jointy[i].SetActive(false);
            jointy[i].GetComponent<HingeJoint>().connectedBody = null;
            jointy[i].transform.localPosition = povodne_polohy[i];
        }
        foreach (string meno in kolesa())
        {
            HingeJoint hj = transform.Find(meno).GetComponent<HingeJoint>();
            if (hj != null)
            {
                hj.useMotor = false;
            }
        }

        // With both feet the rider lands standing and still; without one he drops.
        if (na_tele(mc.front_foot_rag) && na_tele(mc.back_foot_rag))
        {
            mc.moznost_zmenit_facing = false;
            mc.cap.center = new Vector3(0, -1.88f, 0);
            move_controller_script.facing_right = true;
            if (Mathf.Abs(angle_z) < 90)
            {
                mc.cap.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            ragdoll_panko.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            move_controller_script.vstavanie = false;
            move_controller_script.spadnuty = false;
            move_controller_script.padanie = false;
            mc.aktivuj_nohy(true);
            mc.aktivuj_chodidla(true);
            move_controller_script.cupenie = 0;
            ragdoll_panko.velocity = Vector3.zero;
            LeanTween.delayedCall(0.5f, () =>
            {
                mc.moznost_zmenit_facing = true;
            });
        }
        else
        {
            move_controller_script.cupenie = 1;
            mc.odpadni = true;
        }
        // Restoring the limb drivers turns the limbs' springs back on as well.
        mc.hj_target_enabled(true, 0, false);
        mc.enabled = true;
    }
}
