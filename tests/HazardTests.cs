/*
 * Each test builds a small world through Host.Build, Scenes and Hero, advances it with Host.Frame
 * or Host.Run, and feeds it the contacts the physics engine would report through Host.Collide and
 * Host.Trigger. It then checks how the scripts react, through their fields, the rigidbodies and
 * the hierarchy. The constructor's Host.Reset gives every test a fresh world, and Dispose fails
 * the test if any script callback threw. Body, Breakable, Part and AssertWentOff are the shared
 * builders and checks. A breakable that has gone off is expected to be destroyed, with its hidden
 * child now active under the root object "bordel".
 */
using UnityEngine;
using Xunit;

/// <summary>Hazards and mechanisms, driven by frames and by the contacts the engine would report.</summary>
public class HazardTests : System.IDisposable
{
    public HazardTests()
    {
        // xUnit makes a new instance for each test, so this runs before every test and no world
        // carries over from an earlier one.
        Host.Reset();
    }

    /// <summary>No script callback may have thrown along the way.</summary>
    public void Dispose()
    {
        // xUnit calls Dispose after each test, so an exception the host recorded during any frame
        // fails the test that caused it.
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>A box collider with a Rigidbody (none when kinematic is null).</summary>
    static GameObject Body(string name, Vector3 position, bool? kinematic = false, Transform parent = null)
    {
        GameObject go = Scenes.Node(name, parent, position.x, position.y, position.z);
        go.AddComponent<BoxCollider>();
        // Null adds no Rigidbody at all, which gives a static collider such as the floor or the
        // "stena" wall in the mine test. False gives a dynamic body and true a kinematic one.
        if (kinematic.HasValue) go.AddComponent<Rigidbody>().isKinematic = kinematic.Value;
        return go;
    }

    /// <summary>A breakable body: script T and the hidden child that it moves to "bordel" when it goes off.</summary>
    static GameObject Breakable<T>(string name, string child, out GameObject pieces) where T : MonoBehaviour
    {
        GameObject go = null, p = null;
        Host.Build(() =>
        {
            // "bordel" is created only when absent, so several Breakable calls in one test share a
            // single root, which AssertWentOff expects as the pieces' new parent.
            if (GameObject.Find("bordel") == null) Scenes.Node("bordel", null, 0, 0);
            go = Body(name, Vector3.zero);
            go.AddComponent<T>();
            p = Scenes.Node(child, go.transform, 0, 0);
            // The child starts inactive. AssertWentOff later requires it to be active in the
            // hierarchy, which shows the script has switched it on.
            p.SetActive(false);
        });
        // C# does not allow an out parameter to be assigned inside a lambda, hence the locals go
        // and p.
        pieces = p;
        return go;
    }

    static GameObject Part(GameObject panko, string name)
    {
        // TrimEnd makes Part(panko, "") find "ragdoll_panko", the ragdoll root that carries
        // move_controller_script; any other name finds a limb below it.
        return panko.transform.Find(("ragdoll_panko/" + name).TrimEnd('/')).gameObject;
    }

    static void AssertWentOff(GameObject body, GameObject pieces)
    {
        // A destroyed UnityEngine.Object converts to false, so this passes only once the body has
        // been destroyed.
        Assert.False(body);
        Assert.True(pieces.activeInHierarchy);
        Assert.Equal("bordel", pieces.transform.parent.name);
    }

    [Fact]
    public void Saw_hit_takes_a_limbs_life_and_flings_it_away()
    {
        GameObject panko = null, saw = null;
        Host.Build(() =>
        {
            panko = Hero.Build(Vector3.zero);
            GameObject cam = Scenes.Node("Main Camera", null, 0, 0);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<Awesome2DCamera>();
            saw = Body("cirkularka", new Vector3(2, -2, 0), true);
            saw.AddComponent<motorovka_skript>();
            Scenes.Node("striekacka", saw.transform, 2, -2).AddComponent<ParticleSystem>();
            GameObject gramec = Scenes.Node("gramec", saw.transform, 2, -2);
            gramec.AddComponent<PlaySound>();
            foreach (string z in new[] { "motorovka01", "pila_iskra", "striekanie01" }) Scenes.Node(z, gramec.transform, 2, -2).AddComponent<AudioSource>();
        });
        Host.Frame();
        GameObject leg = Part(panko, "front_leg_lower");
        // Collide must report true for this contact. The lower leg's zivot then drops to 0, and
        // the leg is flung at speed 20 with x below −19, so almost straight left, away from the
        // saw at x 2.
        Assert.True(Host.Collide(saw, leg));
        Assert.Equal(0, leg.GetComponent<napatie_skript>().zivot);
        Vector3 v = leg.GetComponent<Rigidbody>().velocity;
        Assert.Equal(20, v.magnitude, 3);
        Assert.True(v.x < -19);
        // The particle system on "striekacka" is the effect the test checks after the hit.
        Assert.True(saw.transform.Find("striekacka").GetComponent<ParticleSystem>().isPlaying);
        move_controller_script mcs = Part(panko, "").GetComponent<move_controller_script>();
        // Losing a lower leg leaves mrtvy false; only the hit on the torso sets it.
        Assert.False(mcs.mrtvy);
        Host.Collide(saw, Part(panko, "torso"));
        Assert.True(mcs.mrtvy);
    }

    [Fact]
    public void Barrel_tipped_past_80_degrees_explodes_2_s_later_and_counts()
    {
        GameObject barrel = Breakable<barrel_skript>("barrel", "vybuch01", out GameObject vybuch);
        // The pieces child gets the same trigger sphere and tlakovka_skript that the blast test
        // builds.
        vybuch.AddComponent<SphereCollider>().isTrigger = true;
        vybuch.AddComponent<tlakovka_skript>();
        // pocet_vybuchov is static, so the test counts up from its value at the start rather than
        // from zero.
        int vybuchy = move_controller_script.pocet_vybuchov;
        // At 75° the barrel must survive 3 s, so that tilt is under the threshold.
        barrel.transform.rotation = Quaternion.Euler(0, 0, 75);
        Host.Run(3);
        Assert.True(barrel);
        // Tipped to 85°, it is still there after 1.9 s and gone after 2.1 s, which brackets the 2
        // s delay.
        barrel.transform.rotation = Quaternion.Euler(0, 0, 85);
        Host.Run(1.9f);
        Assert.True(barrel);
        Host.Run(0.2f);
        AssertWentOff(barrel, vybuch);
        Assert.Equal(vybuchy + 1, move_controller_script.pocet_vybuchov);
    }

    [Fact]
    public void Shooter_once_ready_fires_an_arrow_that_sticks_in_a_limb_and_counts()
    {
        GameObject panko = null, flus = null, bordel = null;
        Host.Build(() =>
        {
            bordel = Scenes.Node("bordel", null, 0, 0);
            panko = Hero.Build(Vector3.zero);
            // The shooter itself gets no Rigidbody (null), only a trigger box that the leg is
            // reported entering.
            flus = Body("flusatko", new Vector3(5, -1, 0), null);
            flus.GetComponent<BoxCollider>().isTrigger = true;
            flus.AddComponent<Animation>().clip = new AnimationClip("flus", 0.5f);
            flus.AddComponent<flusatko_skript>().pauza = 1;
            Scenes.Node("sip_anim", flus.transform, 5, -1);
            // The arrow template is a child of the shooter. The arrow that is shot is expected to
            // show up under "bordel".
            GameObject sip = Body("sip01", new Vector3(4.5f, -1, 0), false, flus.transform);
            sip.GetComponent<BoxCollider>().isTrigger = true;
            sip.AddComponent<SpriteRenderer>();
            sip.AddComponent<sip_skript>();
            Scenes.Node("striekacka", sip.transform, 4.5f, -1).SetActive(false);
        });
        GameObject leg = Part(panko, "front_leg_upper");
        // After 1.2 s, already more than pauza, a trigger still fires nothing because the shooter
        // has not been made ready, so "bordel" stays empty.
        Host.Run(1.2f);
        Host.Trigger(flus, leg);
        Assert.Equal(0, bordel.transform.childCount);
        // The shooter's animation event makes it ready.
        Host.SendMessage(flus, "set_ready_true");
        Host.Trigger(flus, leg);
        // Ready, with a limb in the trigger: the shot starts the Animation.
        Assert.True(flus.GetComponent<Animation>().isPlaying);
        // Ready again, but within pauza of the shot: no second arrow.
        Host.SendMessage(flus, "set_ready_true");
        Host.Trigger(flus, leg);
        // Exactly one arrow lies under "bordel", the one from the first shot.
        Assert.Equal(1, bordel.transform.childCount);
        GameObject arrow = bordel.transform.GetChild(0).gameObject;
        // 0.1 s of flight gives it a leftward velocity, toward the hero at x 0 from the shooter at
        // x 5.
        Host.Run(0.1f);
        Assert.True(arrow.GetComponent<Rigidbody>().velocity.x < 0);
        // Hitting the upper leg, the arrow becomes the leg's child and loses its Rigidbody. The
        // leg's zivot drops to 66, and the static pocet_sipov reads 1.
        Host.Trigger(arrow, leg);
        Host.Frame();
        Assert.Equal(leg.transform, arrow.transform.parent);
        Assert.Null(arrow.GetComponent<Rigidbody>());
        Assert.Equal(66, leg.GetComponent<napatie_skript>().zivot);
        Assert.Equal(1, flusatko_skript.pocet_sipov);
    }

    [Fact]
    public void Starter_with_the_hero_in_range_sets_the_piston_going_and_the_rotor_turning()
    {
        GameObject panko = null, piest = null, rotor = null;
        Host.Build(() =>
        {
            panko = Hero.Build(Vector3.zero);
            piest = Body("piest", new Vector3(10, 0, 0), true);
            piest.AddComponent<ConfigurableJoint>();
            // The piston's script starts disabled. The spustac_skript beside it, with oneskorenie
            // 0.5, is what the test expects to set it going.
            piest.AddComponent<piest_skript>().enabled = false;
            piest.AddComponent<spustac_skript>().oneskorenie = 0.5f;
            rotor = Body("rotor", new Vector3(10, 3, 0), true);
            rotor.AddComponent<rotor_skript>().enabled = false;
            rotor.AddComponent<spustac_skript>();
        });
        ConfigurableJoint joint = piest.GetComponent<ConfigurableJoint>();
        // With the hero 10 away, beyond min_vzd, nothing happens for 1 s: the joint target stays
        // zero and the rotor stays at 0°.
        Host.Run(1);
        Assert.Equal(Vector3.zero, joint.targetPosition);
        Assert.Equal(0, rotor.transform.eulerAngles.z);
        // The hero comes within min_vzd (5) of both.
        Part(panko, "").transform.position = new Vector3(6, 0, 0);
        // 0.6 s after the hero comes in range, past the 0.5 s oneskorenie, the target is +5 on y.
        // 2.1 s later it is −5, and 1.1 s after that it is +5 again.
        Host.Run(0.6f);
        Assert.Equal(new Vector3(0, 5, 0), joint.targetPosition);
        Host.Run(2.1f);
        Assert.Equal(new Vector3(0, -5, 0), joint.targetPosition);
        Host.Run(1.1f);
        Assert.Equal(new Vector3(0, 5, 0), joint.targetPosition);
        // The rotor was built kinematic. It must end non-kinematic and turned to an angle strictly
        // between 1° and 359°.
        Assert.False(rotor.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(rotor.transform.eulerAngles.z, 1, 359);
    }

    [Fact]
    public void Blast_falls_off_with_distance_and_spares_kinematic_named_and_trigger_bodies()
    {
        GameObject panko = null, blast = null;
        Host.Build(() =>
        {
            Scenes.Node("bordel", null, 0, 0);
            panko = Hero.Build(new Vector3(0, 10, 0));
            blast = Scenes.Node("tlakovka", null, 0, 0);
            SphereCollider sc = blast.AddComponent<SphereCollider>();
            sc.radius = 2;
            sc.isTrigger = true;
            blast.AddComponent<tlakovka_skript>();
        });
        // Reports the body entering the blast's trigger and returns the velocity the body is left
        // with. Each body here starts at rest.
        Vector3 Hit(GameObject body)
        {
            Host.Trigger(blast, body);
            return body.GetComponent<Rigidbody>().velocity;
        }
        Vector3 p = new Vector3(1, 0, 0);
        // A kamen 0.5 from the centre of the radius-2 sphere is pushed along +x at 1.5.
        Assert.Equal(1.5f, Hit(Body("kamen", new Vector3(0.5f, 0, 0))).x, 3);
        // A body whose centre lies beyond the radius is not pulled in.
        Assert.Equal(0, Hit(Body("kamen", new Vector3(0, -3, 0))).y, 3);
        // Each of these is left at rest: a kinematic plosina, two bodies spared by name, and a
        // body whose own collider is a trigger.
        Assert.Equal(Vector3.zero, Hit(Body("plosina", p, true)));
        Assert.Equal(Vector3.zero, Hit(Body("predmet_na_ktory_neposobi_tlakovka", p)));
        Assert.Equal(Vector3.zero, Hit(Body("crepina01", p)));
        GameObject oblak = Body("oblak", p);
        oblak.GetComponent<BoxCollider>().isTrigger = true;
        Assert.Equal(Vector3.zero, Hit(oblak));
        // A mine caught in the blast goes off. The Frame further down gives it time before
        // AssertWentOff checks it.
        GameObject mimi = Breakable<kolizia_mina>("mimi01", "vybuch01", out GameObject vybuch);
        Hit(mimi);
        GameObject leg = Part(panko, "back_leg_upper");
        // A limb in the blast loses all its zivot.
        Hit(leg);
        Assert.Equal(0, leg.GetComponent<napatie_skript>().zivot);
        Host.Frame();
        AssertWentOff(mimi, vybuch);
        // 0.2 s later the blast object itself is gone.
        Host.Run(0.2f);
        Assert.False(blast);
    }

    [Fact]
    public void Knock_off_trigger_fires_only_at_the_angle_that_matches_the_facing()
    {
        GameObject panko = null;
        GameObject[] padaciky = new GameObject[3];
        Host.Build(() =>
        {
            panko = Hero.Build(Vector3.zero);
            for (int i = 0; i < 3; i++)
            {
                padaciky[i] = Scenes.Node("padacik", null, 0, 0);
                padaciky[i].transform.rotation = Quaternion.Euler(0, 0, new[] { 0, 180, 90 }[i]);
                padaciky[i].AddComponent<MeshCollider>();
                // sila_rotacie 5 is the spin Throws expects on the torso whenever a trigger fires.
                padaciky[i].AddComponent<padacik_skript>().sila_rotacie = 5;
            }
        });
        Host.Frame();
        GameObject torso = Part(panko, "torso");
        move_controller_script mcs = Part(panko, "").GetComponent<move_controller_script>();
        // Sets the facing, clears odpadni and the torso's spin, then reports the torso entering
        // trigger i. It checks that the spin on z is exactly 5 when odpadni was set and 0 when it
        // was not, and returns odpadni.
        bool Throws(int i, bool right)
        {
            move_controller_script.facing_right = right;
            mcs.odpadni = false;
            torso.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Host.Trigger(padaciky[i], torso);
            Assert.Equal(mcs.odpadni ? 5 : 0, torso.GetComponent<Rigidbody>().angularVelocity.z);
            return mcs.odpadni;
        }
        // Facing left, 0° does nothing while 180° and 90° fire. Right after that, the 90° trigger
        // does not fire again for facing right, with no exit in between.
        Assert.False(Throws(0, false));
        Assert.True(Throws(1, false));
        Assert.True(Throws(2, false));
        Assert.False(Throws(2, true));
        // Exits from all three triggers and 1.1 s later, facing right: 0° and 90° fire, 180° does
        // not.
        foreach (GameObject p in padaciky) Host.Trigger(p, torso, "Exit");
        Host.Run(1.1f);
        Assert.True(Throws(0, true));
        Assert.False(Throws(1, true));
        Assert.True(Throws(2, true));
    }

    [Fact]
    public void Fast_object_passes_through_the_hero_until_it_has_rested_5_s()
    {
        GameObject panko = null, kmen = null;
        Host.Build(() =>
        {
            panko = Hero.Build(Vector3.zero);
            kmen = Body("kmen", new Vector3(5, 0, 0));
            kmen.AddComponent<kolizia_objekt>();
        });
        GameObject rag = Part(panko, "");
        Rigidbody rb = kmen.GetComponent<Rigidbody>();
        // At rest the log collides with the ragdoll root. Moving at 6, it is let through, and it
        // is still let through 4.9 s after stopping. It collides again once it has rested 5.2 s.
        Host.Frame();
        Assert.True(Host.Collide(kmen, rag));
        rb.velocity = new Vector3(6, 0, 0);
        Host.Run(0.1f);
        Assert.False(Host.Collide(kmen, rag));
        rb.velocity = Vector3.zero;
        Host.Run(4.9f);
        Assert.False(Host.Collide(kmen, rag));
        Host.Run(0.3f);
        Assert.True(Host.Collide(kmen, rag));
    }

    [Fact]
    public void Mine_and_glass_spare_kinematic_static_and_named_bodies()
    {
        foreach (bool sklo in new[] { false, true })
        {
            // Resets the host for each case, so bodies from earlier cases play no part. Builds the
            // glass or the mine, reports one contact from a body of the given name at (0, 1, 0),
            // and after a frame returns whether the target was destroyed.
            bool Breaks(string name, bool? kinematic)
            {
                Host.Reset();
                GameObject target = sklo ? Breakable<kolizia_sklo>("sklo", "rozbitie", out _) : Breakable<kolizia_mina>("mina", "vybuch01", out _);
                Host.Collide(Body(name, Vector3.up, kinematic), target);
                Host.Frame();
                return !target;
            }
            // Dynamic krabica and superstar break the target. star02, kamen_nedotyk_mina, a
            // kinematic plosina and a stena with no Rigidbody do not, while a static
            // stena_neignoruj_minu does.
            Assert.True(Breaks("krabica", false));
            Assert.True(Breaks("superstar", false));
            Assert.False(Breaks("star02", false));
            Assert.False(Breaks("kamen_nedotyk_mina", false));
            Assert.False(Breaks("plosina", true));
            Assert.False(Breaks("stena", null));
            Assert.True(Breaks("stena_neignoruj_minu", null));
        }
    }

    [Fact]
    public void Bottle_landing_on_the_floor_breaks_once_and_counts()
    {
        GameObject flasa = Breakable<kolizia_flasa>("flasa01", "rozbitie", out GameObject crepiny);
        // The floor is static (no Rigidbody) and sits on layer "poda".
        GameObject zem = Body("zem", -Vector3.up, null);
        zem.layer = LayerMask.NameToLayer("poda");
        // pocet_rozbiti is static, so the check counts from this value.
        int rozbitia = move_controller_script.pocet_rozbiti;
        // Falling at 3, the bottle meets the floor after 0.5 s and that first contact leaves it
        // whole.
        flasa.GetComponent<Rigidbody>().velocity = new Vector3(0, -3, 0);
        Host.Run(0.5f);
        Host.Collide(flasa, zem);
        Host.Frame();
        Assert.True(flasa);
        // After 0.6 s more, two contacts in one frame break it, and pocet_rozbiti grows by one,
        // not two.
        Host.Run(0.6f);
        Host.Collide(flasa, zem);
        Host.Collide(flasa, zem);
        Host.Frame();
        AssertWentOff(flasa, crepiny);
        Assert.Equal(rozbitia + 1, move_controller_script.pocet_rozbiti);
    }

    [Fact]
    public void Collision_filters_by_name_layer_and_tag_apply_after_half_a_second()
    {
        GameObject ign = null, neign = null, kamen = null, velky = null, zem = null, ud = null, krabica = null;
        Host.Build(() =>
        {
            ign = Body("filter", Vector3.zero, null);
            ignoruj_koliziu_podla_mena i = ign.AddComponent<ignoruj_koliziu_podla_mena>();
            i.zaciatky_mien = new[] { "kamen" };
            i.hladiny = new[] { "poda" };
            i.tagy = new[] { "ud" };
            neign = Body("filter2", Vector3.zero, null);
            neign.AddComponent<neignoruj_koliziu_podla_mena>().zaciatky_mien = new[] { "kamen" };
            kamen = Body("kamen01", Vector3.zero);
            velky = Body("velky_kamen", Vector3.zero);
            zem = Body("zem", Vector3.zero, null);
            zem.layer = LayerMask.NameToLayer("poda");
            ud = Body("noha", Vector3.zero);
            ud.tag = "ud";
            krabica = Body("krabica", Vector3.zero);
        });
        // At 0.4 s no filter applies yet: both filter bodies still collide with bodies they will
        // later ignore.
        Host.Run(0.4f);
        Assert.True(Host.Collide(ign, kamen) && Host.Collide(neign, krabica));
        Host.Run(0.2f);
        // After 0.6 s in all, the first filter drops kamen01 by the start of its name, zem by
        // layer "poda" and the noha body by tag "ud".
        Assert.False(Host.Collide(ign, kamen) || Host.Collide(ign, zem) || Host.Collide(ign, ud));
        // velky_kamen only contains "kamen" and is kept, so the name test is on its start.
        Assert.True(Host.Collide(ign, velky) && Host.Collide(ign, krabica));
        // The second filter works the other way round: it keeps only names that start with "kamen"
        // and drops the rest, the floor included.
        Assert.True(Host.Collide(neign, kamen));
        Assert.False(Host.Collide(neign, velky) || Host.Collide(neign, krabica) || Host.Collide(neign, zem));
    }

    [Fact]
    public void Speed_cap_keeps_the_direction()
    {
        GameObject kvader = Body("kvader", Vector3.zero);
        kvader.AddComponent<max_linear_velocity>().max = 5;
        Rigidbody rb = kvader.GetComponent<Rigidbody>();
        // (6, 8, 0) has magnitude 10. Capped to 5 it keeps its direction, so the velocity becomes
        // (3, 4, 0) and its normalized x stays 0.6.
        rb.velocity = new Vector3(6, 8, 0);
        Host.Run(0.05f);
        Assert.Equal(5, rb.velocity.magnitude, 3);
        Assert.Equal(0.6f, rb.velocity.normalized.x, 3);
        // A speed of 3 is under max and is left as it is.
        rb.velocity = new Vector3(3, 0, 0);
        Host.Run(0.05f);
        Assert.Equal(3, rb.velocity.x, 3);
    }
}
