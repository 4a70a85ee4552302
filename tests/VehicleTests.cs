using System;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

/// <summary>The pogo stick, the bike, the cart and the segway, on level001 with the hero's torso at (0, 3).</summary>
public class VehicleTests
{
    static readonly string[] jointy = { "front_riaditko_joint", "back_riaditko_joint", "sedatko_joint", "front_pedal_joint", "back_pedal_joint" };
    static readonly string[] casti = { "front_hand", "back_hand", "torso", "front_foot_r", "back_foot_r" };

    public VehicleTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// A vehicle ("pogo01", "bike01", "cart01" or "segway01") at x, as its prefab holds it: the frame "kostra"
    /// with the rider's pose "ragdoll_bike" (seat at y 3) and its mount zone, the five joints 0.3 below the parts
    /// they hold, the hint arrow and sounds; the wheels on hinges to the frame; the pedals.
    /// </summary>
    static GameObject Vehicle(string name, float x)
    {
        string druh = name.TrimEnd('0', '1');
        Type skript = typeof(pogo_skript).Assembly.GetType(druh + "_skript"), napatie = typeof(pogo_skript).Assembly.GetType("napatie_" + druh);
        GameObject root = Scenes.Node(name, null, x, 0);
        root.AddComponent<SortingGroup>();
        GameObject kostra = Scenes.Node("kostra", root.transform, x, 0);
        Rigidbody kostra_rb = kostra.AddComponent<Rigidbody>();
        kostra_rb.mass = 10;
        GameObject gramec = Scenes.Node("gramec", kostra.transform, x, 0);
        gramec.AddComponent<PlaySound>();
        foreach (string z in new[] { "bike", "pogo", "pogo2" }) Scenes.Node(z, gramec.transform, 0, 0).AddComponent<AudioSource>().clip = new AudioClip(z, 0.5f);
        Scenes.Node("sipka01", Scenes.Node("sipka", kostra.transform, 0, 0).transform, 0, 0).AddComponent<SpriteRenderer>();
        GameObject poza = Scenes.Node("ragdoll_bike", kostra.transform, x, 3);
        GameObject zona = Scenes.Node("ragdoll_bike_collider", poza.transform, x, 3);
        zona.AddComponent<BoxCollider>().isTrigger = true;
        zona.AddComponent<ragdoll_bike_collider_dotyk>();
        foreach (Transform t in GameObject.Find("panko/ragdoll_panko").transform)
        {
            if (t.CompareTag("koncatina")) Scenes.Node(t.name, poza.transform, 0, 0).transform.localPosition = t.localPosition;
        }
        GameObject pedale = Scenes.Node("pedale", root.transform, x, 0.5f);
        pedale.AddComponent<Rigidbody>();
        for (int i = 0; i < 5; i++)
        {
            Vector3 p = poza.transform.Find(casti[i]).position + new Vector3(0, -1, 0) * 0.3f;
            GameObject j = Scenes.Node(jointy[i], kostra.transform, p.x, p.y);
            j.AddComponent<Rigidbody>();
            j.AddComponent<HingeJoint>();
            j.AddComponent<ConfigurableJoint>();
            j.AddComponent(napatie);
            if (i > 2) Scenes.Node("bod", Scenes.Node(jointy[i].Replace("_joint", ""), pedale.transform, p.x, p.y).transform, p.x, p.y);
        }
        foreach (string k in druh == "pogo" || druh == "segway" ? new[] { "koleso02" } : new[] { "koleso01", "koleso02" })
        {
            GameObject kolo = Scenes.Node(k, root.transform, druh == "pogo" || druh == "segway" ? x : k == "koleso01" ? x - 1 : x + 1, 0.5f);
            kolo.AddComponent<Rigidbody>();
            kolo.AddComponent<SphereCollider>();
            kolo.AddComponent<HingeJoint>().connectedBody = kostra_rb;
            kolo.AddComponent(napatie);
            if (druh == "pogo")
            {
                kolo.AddComponent<ConfigurableJoint>().yDrive = new JointDrive { positionSpring = 2000 };
                kolo.AddComponent<dotyk_kolo>();
            }
        }
        Component s = root.AddComponent(skript);
        if (druh == "pogo")
        {
            // The pose parts the prefab links to pogo_skript's fields.
            s.GetType().GetField("rag").SetValue(s, poza);
            foreach (Transform t in poza.transform)
            {
                if (t != zona.transform) s.GetType().GetField((t.name.EndsWith("_r") ? t.name.Substring(0, t.name.Length - 2) : t.name) + "_rag").SetValue(s, t.gameObject);
            }
        }
        return root;
    }

    /// <summary>Loads level001 with the vehicle at x (and whatever else is given) and starts it.</summary>
    static Component Level(string vehicle, float x, Action extra = null)
    {
        // Sub-level 1, as the menu picks it (the rock belongs to sub-level 1).
        _menu.hrana_levelka = 1;
        _menu.whole_stage_level = 0;
        Host.RegisterScene("level001", () =>
        {
            Scenes.Level();
            Vehicle(vehicle, x);
            extra?.Invoke();
        });
        Host.LoadScene("level001");
        Host.Frame();
        return GameObject.Find(vehicle).GetComponents<MonoBehaviour>()[0];
    }

    static bool Obsadeny(Component s)
    {
        return (bool)s.GetType().GetField("obsadeny").GetValue(s);
    }

    static move_controller_script Mc()
    {
        return GameObject.Find("panko/ragdoll_panko").GetComponent<move_controller_script>();
    }

    static string Hint()
    {
        return GameObject.Find("Canvas/napoveda_txt").GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>Walks the hero right until the pogo's hint lights the pose button, then stops him.</summary>
    static void WalkUpToThePogo()
    {
        Host.Press(KeyCode.RightArrow);
        Assert.True(Host.RunUntil(() => _ovladanie.pose_btn_vyfarbeny, 3));
        Host.Press(KeyCode.Space);
        Host.Frames(2);
    }

    /// <summary>Tears a limb off through its napatie_skript, with a joint force far past its limit.</summary>
    static void TearOff(string limb)
    {
        Host.SetJointForce(GameObject.Find("panko/ragdoll_panko/" + limb).GetComponent<HingeJoint>(), Vector3.up * 1e6f);
        Host.Frames(2);
    }

    [Fact]
    public void Near_the_pogo_the_pose_key_mounts_the_Up_key_jumps_it_over_the_one_way_platform_and_a_second_press_gets_off()
    {
        Component pogo = Level("pogo01", 6, () => Scenes.Node("platforma", null, 6, 0).AddComponent<BoxCollider>().gameObject.AddComponent<platforma3D>());
        WalkUpToThePogo();
        Host.Press(KeyCode.DownArrow);
        Assert.True(Host.RunUntil(() => Obsadeny(pogo), 1));
        move_controller_script mc = Mc();
        Assert.True(mc.bike);
        Assert.False(mc.enabled);
        Assert.True(GameObject.Find("pogo01/kostra/sedatko_joint").activeSelf);

        // On the platform, the Up key: the wheel is squeezed, then the frame springs up.
        Rigidbody kostra = GameObject.Find("pogo01/kostra").GetComponent<Rigidbody>(), kolo = GameObject.Find("pogo01/koleso02").GetComponent<Rigidbody>();
        Collider platforma = GameObject.Find("platforma").GetComponent<Collider>();
        Host.Collide(kolo.gameObject, platforma.gameObject);
        Host.Press(KeyCode.UpArrow);
        Host.Frames(2);
        Assert.Equal(1, GameObject.Find("pogo01/kostra/gramec/pogo").GetComponent<AudioSource>().playCount);
        Assert.Equal(-2000, kolo.GetComponent<ConfigurableJoint>().yDrive.positionSpring);
        Host.Collide(kolo.gameObject, platforma.gameObject, "Exit");
        // The stand-in solves no joints: the wheel and the rider are carried with the frame here, as they hold on.
        Rigidbody rider = mc.GetComponent<Rigidbody>();
        Func<bool> nesie = () => { kolo.velocity = rider.velocity = kostra.velocity; return false; };
        Assert.True(Host.RunUntil(() => nesie() || platforma.isTrigger, 1));
        Assert.Equal(2000, kolo.GetComponent<ConfigurableJoint>().yDrive.positionSpring);
        Assert.True(Host.RunUntil(() => nesie() || kolo.position.y > 3, 2));

        // Falling back (gravity's part), the platform is solid again and the wheel lands on it.
        Assert.True(Host.RunUntil(() => { kolo.velocity = rider.velocity = kostra.velocity = new Vector3(0, -1, 0) * 5; return kolo.position.y <= 0.5f; }, 2));
        kolo.velocity = rider.velocity = kostra.velocity = Vector3.zero;
        Host.Frames(2);
        Assert.False(platforma.isTrigger);
        Host.Collide(kolo.gameObject, platforma.gameObject);
        Host.Run(1);
        Assert.Equal(1, GameObject.Find("pogo01/kostra/gramec/pogo2").GetComponent<AudioSource>().playCount);
        Assert.True(Obsadeny(pogo));

        Host.Press(KeyCode.DownArrow);
        Host.Frames(2);
        Assert.False(Obsadeny(pogo));
        Assert.True(mc.enabled);
        Assert.False(pogo.transform.Find("kostra/sedatko_joint").gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => !mc.bike, 1));
        // The press is used up: the hero stays off when the 2 s lock ends.
        Host.Run(2);
        Assert.False(Obsadeny(pogo));
    }

    [Theory]
    [InlineData("pogo01", 1.2f)]
    [InlineData("bike01", 1.2f)]
    [InlineData("cart01", 1.6f)]
    [InlineData("segway01", 1.2f)]
    public void A_wheel_stretched_past_its_limit_after_two_seconds_breaks_off_and_throws_the_rider(string vehicle, float limit)
    {
        Component s = Level(vehicle, 1, null);
        Assert.True(Host.RunUntil(() => Obsadeny(s), 1));
        Transform kolo = GameObject.Find(vehicle + "/koleso02").transform;
        Vector3 kostra = GameObject.Find(vehicle + "/kostra").transform.position;
        kolo.position = kostra + (kolo.position - kostra) * (limit + 0.1f);

        // No wheel breaks in the level's first two seconds.
        Host.RunUntil(() => Time.timeSinceLevelLoad > 1.9f, 3);
        Assert.NotNull(kolo.GetComponent<HingeJoint>());
        Assert.True(Obsadeny(s));

        Assert.True(Host.RunUntil(() => kolo.GetComponent<HingeJoint>() == null, 1));
        Assert.False(Obsadeny(s));
        Assert.True(move_controller_script.spadnuty);
        Assert.True(Mc().enabled);
        if (vehicle != "bike01") Assert.True((bool)s.GetType().GetField("bike_rozbity").GetValue(s));
    }

    [Theory]
    [InlineData("pogo01", 3)]
    [InlineData("bike01", 7)]
    [InlineData("cart01", 10)]
    [InlineData("segway01", 5)]
    public void A_frame_joint_stretched_past_its_limit_throws_the_rider_after_a_seconds_grace(string vehicle, float limit)
    {
        Component s = Level(vehicle, 1, null);
        Assert.True(Host.RunUntil(() => Obsadeny(s), 1));
        Host.Frame();
        float nasadol = Time.time;
        // The hand, 0.3 from its handle at rest, pulled just past the limit.
        GameObject.Find("panko/ragdoll_panko/front_hand").transform.position += Vector3.up * 0.3f * limit * 1.05f;

        Host.RunUntil(() => Time.time > nasadol + 0.9f, 2);
        Assert.True(Obsadeny(s));
        Assert.True(Host.RunUntil(() => !Obsadeny(s), 0.5f));
        Assert.True(move_controller_script.spadnuty);
        Assert.False(s.transform.Find("kostra/front_riaditko_joint").gameObject.activeSelf);
    }

    [Fact]
    public void No_mounting_while_the_mount_zone_is_touched_or_the_hero_is_maimed()
    {
        Component pogo = Level("pogo01", 6);
        WalkUpToThePogo();
        GameObject zona = GameObject.Find("pogo01/kostra/ragdoll_bike/ragdoll_bike_collider");
        Host.Press(KeyCode.DownArrow);
        Host.Run(0.15f);
        // The zone is back on after 0.1 s; the rock touching it then blocks the mount.
        Assert.True(Host.Trigger(GameObject.Find("kamen"), zona));
        Assert.True(Host.RunUntil(() => Hint() == "pogostick is blocked!", 0.2f));
        Host.Trigger(GameObject.Find("kamen"), zona, "Exit");
        // The pogo nudged itself to get free; the ground's friction, which the stand-in lacks, stops it.
        GameObject.Find("pogo01/kostra").GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Run(0.5f);
        Assert.False(Obsadeny(pogo));
        Assert.Equal(0, zona.GetComponent<ragdoll_bike_collider_dotyk>().pocet_dotykov);

        Host.RunUntil(() => Time.timeSinceLevelLoad > 2.1f, 3);
        TearOff("front_hand");
        TearOff("back_hand");
        Host.Press(KeyCode.DownArrow);
        Host.Run(0.5f);
        Assert.Equal("major injury!", Hint());
        Assert.False(Obsadeny(pogo));
        Assert.False(_ovladanie.pose_btn_vyfarbeny);
    }

    [Fact]
    public void The_pose_key_gets_off_the_bike_and_on_again_after_2_s_a_dead_rider_is_thrown_and_the_wheel_breaks_at_a_lower_limit()
    {
        Component bike = Level("bike01", 1);
        Assert.True(Host.RunUntil(() => Obsadeny(bike), 1));
        Host.Press(KeyCode.DownArrow);
        Host.Frames(2);
        Assert.False(Obsadeny(bike));
        Assert.True(Mc().enabled);
        // Getting on again is locked for 2 s; a press meanwhile is used up, not kept.
        Host.Run(1);
        Host.Press(KeyCode.DownArrow);
        Host.Run(1.5f);
        Assert.False(Obsadeny(bike));
        Host.Press(KeyCode.DownArrow);
        Assert.True(Host.RunUntil(() => Obsadeny(bike), 1));

        Transform kolo = GameObject.Find("bike01/koleso02").transform;
        Vector3 kostra = GameObject.Find("bike01/kostra").transform.position;
        // 1.1 times the rest distance: under the 1200 limit, over the dead rider's 1020.
        kolo.position = kostra + (kolo.position - kostra) * 1.1f;
        Host.Frames(3);
        Assert.NotNull(kolo.GetComponent<HingeJoint>());

        TearOff("head");
        Assert.True(Mc().mrtvy);
        Host.Frames(2);
        Assert.Null(kolo.GetComponent<HingeJoint>());
        Assert.False(Obsadeny(bike));

        Host.Run(2.5f);
        Host.Press(KeyCode.DownArrow);
        Host.Run(0.5f);
        Assert.False(Obsadeny(bike));
    }
}
