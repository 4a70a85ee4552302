/*
 * HeroTestBase registers a "hero" scene holding the HUD and the ragdoll hero, loads it, and offers
 * lookups for the ragdoll root, its parts and the on-screen joystick, plus a key press that runs
 * some frames. ControlTests checks walking, facing, swiping, jumping, crouching and stopping.
 * InjuryTests checks torn limbs, crushing, knock-downs, limping, joint targets and skins. Both
 * constructors call Host.Reset and then Setup. Each test must call Load before it reads mcs or
 * rag.
 */
using UnityEngine;
using Xunit;

/// <summary>The hero's scene (the level's camera and HUD with the controls, the ragdoll) and the helpers the hero tests share.</summary>
public abstract class HeroTestBase
{
    /// <summary>
    /// Set only by Load; they refer to the ragdoll root of the last loaded level.
    /// </summary>
    protected move_controller_script mcs;
    protected Rigidbody rag;

    /// <summary>The per-test setup after Host.Reset(): no fail or win yet, hero 1, and the "hero" scene registered.</summary>
    protected static void Setup()
    {
        // These statics live outside any scene. A failed_vybehlo left set would drop left and
        // right input, as the last ControlTests case shows.
        _game.failed_vybehlo = _game.well_done_vybehlo = false;
        // Hero type 1. The skin test sets 3 before Load to pick another skin.
        _menu.typ = 1;
        Host.RegisterScene("hero", () =>
        {
            Scenes.Hud();
            Hero.Build(Vector3.zero);
        });
    }

    protected void Load()
    {
        // One frame after loading, before the ragdoll root and its move_controller_script are
        // looked up. Calling Load again reloads the level and refreshes both.
        Host.LoadScene("hero");
        Host.Frame();
        rag = GameObject.Find("panko/ragdoll_panko").GetComponent<Rigidbody>();
        mcs = rag.GetComponent<move_controller_script>();
    }

    protected static GameObject Part(string name)
    {
        // Torn-off limbs end up under "udy", so a part that is no longer under ragdoll_panko is
        // looked for there. An empty name gives the ragdoll root.
        return GameObject.Find("ragdoll_panko/" + name) ?? GameObject.Find("panko/udy/" + name);
    }

    protected static Vector2 Joy()
    {
        // The joystick vector from the HUD's control script: (1, 0) while walking right, zero
        // after a stop.
        return GameObject.Find("Canvas/ovladanie").GetComponent<_ovladanie>().joystick01_vec();
    }

    protected static void Key(KeyCode k, int frames = 10)
    {
        // Presses the key, then runs frames (10 by default) so the input can act. Pass 1 to see a
        // single frame's effect, such as one jump.
        Host.Press(k);
        Host.Frames(frames);
    }
}

/// <summary>The hero walks, jumps, crouches and stops from keys, swipes and taps.</summary>
public class ControlTests : HeroTestBase
{
    public ControlTests()
    {
        Host.Reset();
        Setup();
    }

    [Fact]
    public void Arrows_and_a_swipe_walk_the_hero_and_Up_jumps()
    {
        Load();
        // Right arrow: the joystick reads (1, 0), move is 1, and after 10 frames the root is past
        // x 0.3.
        Key(KeyCode.RightArrow);
        Assert.Equal(new Vector2(1, 0), Joy());
        Assert.Equal(1, mcs.move);
        Assert.True(rag.position.x > 0.3f);

        // Left arrow turns the hero. Facing left mirrors the parts, so the front hand sits at a
        // negative local x.
        Key(KeyCode.LeftArrow);
        Assert.False(move_controller_script.facing_right);
        Assert.True(Part("front_hand").transform.localPosition.x < 0, "the parts are mirrored");
        float x = rag.position.x;
        // A touch dragged 400 px right and 30 px up counts as a right swipe. It turns the hero
        // right and walks him on, and the swipe direction is cleared once it has been used.
        Host.Touch(new Vector2(300, 300), TouchPhase.Began);
        Host.Frame();
        Host.Touch(new Vector2(700, 330), TouchPhase.Ended);
        Host.Frames(10);
        Assert.Equal(new Vector2(1, 0), Joy());
        Assert.True(move_controller_script.facing_right);
        Assert.True(rag.position.x > x);
        Assert.Equal(Swipes.None, SwipeManager.direction);

        // A single frame of Up gives exactly one jump and an upward velocity. Down sets cupenie to
        // 1.
        Key(KeyCode.UpArrow, 1);
        Assert.Equal(1, move_controller_script.pocet_skokov);
        Assert.True(rag.velocity.y > 0);
        Key(KeyCode.DownArrow);
        Assert.Equal(1, move_controller_script.cupenie);

        // The counters and states start afresh with the level.
        Load();
        // Both statics read 0 again after the reload.
        Assert.Equal(0, move_controller_script.pocet_skokov);
        Assert.Equal(0, move_controller_script.cupenie);
    }

    [Fact]
    public void After_a_fail_left_and_right_are_dropped_and_a_tap_stops()
    {
        // Walking right sets the root's x velocity to exactly 4.
        Load();
        Key(KeyCode.RightArrow);
        Assert.Equal(4, rag.velocity.x);
        // A mouse press and release at (500, 400) is a tap: the joystick and the x velocity drop
        // to zero.
        Host.MouseMove(new Vector3(500, 400, 0));
        Host.MouseDown();
        Host.Frame();
        Host.MouseUp();
        Host.Frames(2);
        Assert.Equal(Vector2.zero, Joy());
        Assert.Equal(0, rag.velocity.x);

        // A stop marker the torso runs into fakes the same tap.
        GameObject marker = new GameObject("stop");
        marker.transform.position = new Vector3(5, 0, 0);
        marker.AddComponent<BoxCollider>().isTrigger = true;
        // The marker carries akcia_skript. The torso entering it zeroes move just as a tap does.
        marker.AddComponent<akcia_skript>();
        Key(KeyCode.RightArrow);
        Host.Trigger(marker, Part("torso"));
        Host.Frames(2);
        Assert.Equal(0, mcs.move);

        // With failed_vybehlo set, the arrow key reaches neither the joystick nor the body.
        _game.failed_vybehlo = true;
        Key(KeyCode.RightArrow);
        Assert.Equal(Vector2.zero, Joy());
        Assert.Equal(0, rag.velocity.x);
    }
}

/// <summary>The ragdoll tears, falls, limps and dies; its limbs and skin.</summary>
public class InjuryTests : HeroTestBase
{
    public InjuryTests()
    {
        Host.Reset();
        Setup();
    }

    /// <summary>
    /// Sets the force the host reports on the limb's HingeJoint. Force(limb, 0) takes it back.
    /// </summary>
    static void Force(string limb, float f)
    {
        Host.SetJointForce(Part(limb).GetComponent<HingeJoint>(), new Vector3(f, 0, 0));
    }

    static bool Attached(string limb)
    {
        // A torn limb has lost its HingeJoint, so checking for the joint tells whether the limb is
        // still attached.
        return Part(limb).GetComponent<HingeJoint>() != null;
    }

    static GameObject Body(string name, Vector3 velocity)
    {
        // A free body with a given velocity, for contacts that depend on the toucher moving.
        GameObject g = new GameObject(name);
        g.AddComponent<BoxCollider>();
        g.AddComponent<Rigidbody>().velocity = velocity;
        return g;
    }

    [Fact]
    public void A_joint_force_over_the_limit_tears_a_limb_off_and_the_head_kills()
    {
        Load();
        // 2 s pass first, since limbs hold for the first 2 s of a level.
        Host.Run(2);
        // 2500 tears the lower arm. It loses its joint, is tagged "ud" and moved under "udy", and
        // blood shows on both sides of the break. The hand below is marked mimo_tela, the arm
        // leaves pole_flip, and the hero still lives.
        Force("front_arm_lower", 2500);
        Host.Frame();
        GameObject arm = Part("front_arm_lower");
        Assert.False(Attached("front_arm_lower"));
        Assert.Equal("ud", arm.tag);
        Assert.Equal("udy", arm.transform.parent.name);
        Assert.True(arm.transform.Find("krv_arm").gameObject.activeSelf);
        Assert.True(Part("front_arm_upper").transform.Find("krv_arm").gameObject.activeSelf);
        Assert.True(Part("front_hand").GetComponent<napatie_skript>().mimo_tela);
        Assert.DoesNotContain(arm, move_controller_script.pole_flip);
        Assert.False(mcs.mrtvy);

        // 4000 on the head kills the hero, and the main camera then follows the head.
        Force("head", 4000);
        Host.Frame();
        GameObject head = Part("head");
        Assert.True(mcs.mrtvy);
        Assert.Equal("ud", head.tag);
        Assert.True(Part("torso").transform.Find("krv_neck").gameObject.activeSelf);
        Awesome2DCamera cam = Camera.main.GetComponent<Awesome2DCamera>();
        Assert.Same(head, cam.target);
        // Once the head has dropped 25 lower, the camera lets go of it.
        head.transform.position += new Vector3(0, -25, 0);
        Host.Frame();
        Assert.Null(cam.target);
    }

    [Fact]
    public void Limbs_hold_for_the_first_2_seconds_of_every_level()
    {
        // 3 s pass before Load, so the 2 s grace is counted from the level load: at 1.5 s the arm
        // holds under 2500, and at 2.5 s it tears.
        Host.Run(3);
        Load();
        Force("front_arm_lower", 2500);
        Host.Run(1.5f);
        Assert.True(Attached("front_arm_lower"));
        Host.Run(1);
        Assert.False(Attached("front_arm_lower"));
    }

    [Fact]
    public void What_touches_a_limb_changes_what_it_bears()
    {
        Load();
        Host.Run(2);
        // A moving body makes a limb fragile: 800 tears it, a limb nothing touches bears it.
        Host.Collide(Body("kamen", new Vector3(5, 0, 0)), Part("front_arm_lower"));
        Force("front_arm_lower", 800);
        Force("back_arm_lower", 800);
        Host.Frame();
        // Only the arm the kamen touched tears at 800.
        Assert.False(Attached("front_arm_lower"));
        Assert.True(Attached("back_arm_lower"));

        // A crushed torso lets any strain break a limb.
        Force("back_arm_lower", 0);
        // The back arm's 800 was taken back just above, so it cannot tear that arm once the torso
        // is crushed.
        GameObject drtic = new GameObject("drtic");
        drtic.AddComponent<BoxCollider>();
        drtic.AddComponent<drtic_skript>();
        // 1.2 s of contact with drtic marks the torso as crushed.
        Host.Collide(drtic, Part("torso"));
        Host.Run(1.2f);
        Assert.True(Part("torso").GetComponent<dotyk_drtenie>().je_drteny);
        // A crushed torso lets a mere 150 tear the back hand.
        Force("back_hand", 150);
        Host.Frame();
        Assert.False(Attached("back_hand"));
        // The Exit contact clears the crushed flag after one frame.
        Host.Collide(drtic, Part("torso"), "Exit");
        Host.Frame();
        Assert.False(Part("torso").GetComponent<dotyk_drtenie>().je_drteny);

        // A harmless moving body barely strains a limb, but knocks the hero down past its speed.
        GameObject pena = Body("pena", new Vector3(5, 0, 0));
        // It moves at 5, faster than odpadavacia_rychlost 3.
        pena.AddComponent<dobrak_skript>().odpadavacia_rychlost = 3;
        Host.Collide(pena, Part("back_arm_lower"));
        // Even 3000 on the arm it touched leaves that arm attached, yet the hero falls.
        Force("back_arm_lower", 3000);
        Host.Frames(3);
        Assert.True(Attached("back_arm_lower"));
        Assert.True(move_controller_script.spadnuty);
    }

    [Fact]
    public void A_hit_knocks_the_hero_down_and_he_gets_up()
    {
        Load();
        GameObject zastavovac = new GameObject("zastavovac");
        zastavovac.AddComponent<BoxCollider>();
        zastavovac.AddComponent<kolizia_odpadni>();
        // Walking right into kolizia_odpadni: the hero falls and stops, the legs' HingeJointTarget
        // is switched off, and the arms' stays on.
        Key(KeyCode.RightArrow);
        Host.Collide(zastavovac, Part("torso"));
        Host.Frame();
        Assert.True(move_controller_script.spadnuty);
        Assert.Equal(0, rag.velocity.x);
        Assert.False(Part("front_leg_lower").GetComponent<HingeJointTarget>().enabled);
        Assert.True(Part("front_arm_lower").GetComponent<HingeJointTarget>().enabled);
        // 2.1 s later he is up again, the leg springs are back on, and he walks at 4 again.
        Host.Run(2.1f);
        Assert.False(move_controller_script.spadnuty);
        Assert.True(Part("front_leg_lower").GetComponent<HingeJoint>().useSpring);
        Assert.Equal(4, rag.velocity.x);

        // gulicka touching a foot knocks the hero down, pushes the foot toward +x and disables its
        // own script.
        GameObject gulicka = new GameObject("gulicka");
        gulicka.AddComponent<SphereCollider>();
        gulicka.AddComponent<gulicka_skript>();
        Host.Frame();
        Host.Collide(gulicka, Part("front_foot_r"));
        Host.Frame();
        Assert.True(move_controller_script.spadnuty);
        Assert.True(Part("front_foot_r").GetComponent<Rigidbody>().velocity.x > 0);
        Assert.False(gulicka.GetComponent<gulicka_skript>().enabled);
    }

    [Fact]
    public void Injuries_change_the_walk()
    {
        Load();
        Host.Run(2);
        // After the 2 s grace, tearing the front foot through urvi sets faza_ochrnutia to
        // "cupenie" and the hero falls.
        Part("front_foot_r").GetComponent<napatie_skript>().urvi = true;
        Host.Frames(2);
        Assert.Equal("cupenie", mcs.faza_ochrnutia);
        Assert.True(move_controller_script.spadnuty);
        // Up again after 2.1 s, he walks at 2 instead of 4, and Up only crouches instead of
        // jumping.
        Host.Run(2.1f);
        Key(KeyCode.RightArrow);
        Assert.Equal(2, rag.velocity.x);
        Key(KeyCode.UpArrow);
        Assert.Equal(1, move_controller_script.cupenie);
        Assert.Equal(0, move_controller_script.pocet_skokov);

        // Losing the back lower leg as well sets "vlacenie". He is not left fallen, the back upper
        // leg's spring is off, and he moves at 1.
        Part("back_leg_lower").GetComponent<napatie_skript>().urvi = true;
        Host.Run(2.2f);
        Assert.Equal("vlacenie", mcs.faza_ochrnutia);
        Assert.False(move_controller_script.spadnuty);
        Assert.False(Part("back_leg_upper").GetComponent<HingeJoint>().useSpring);
        Assert.Equal(1, rag.velocity.x);
    }

    [Fact]
    public void Limbs_follow_their_animation_targets()
    {
        Load();
        Transform target = GameObject.Find("ragdoll_panko/animacia/front_arm_upper_anim").transform;
        HingeJoint hj = Part("front_arm_upper").GetComponent<HingeJoint>();
        // 30° maps straight to a spring target of 30.
        target.localRotation = Quaternion.Euler(0, 0, 30);
        Host.Frame();
        Assert.Equal(30, hj.spring.targetPosition, 3);
        // 330° gives −30, so angles past 180 count as negative.
        target.localRotation = Quaternion.Euler(0, 0, 330);
        Host.Frame();
        Assert.Equal(-30, hj.spring.targetPosition, 3);
        // 120° gives 89, held below 90.
        target.localRotation = Quaternion.Euler(0, 0, 120);
        Host.Frame();
        Assert.Equal(89, hj.spring.targetPosition, 3);
    }

    [Fact]
    public void The_skin_follows_the_chosen_hero()
    {
        // Hero type 3 swaps every sprite for the one ending in 03 and shows eye head_oko03 instead
        // of head_oko01, drawn two sorting orders above the head.
        _menu.typ = 3;
        Load();
        GameObject head = Part("head");
        Assert.Equal("head03", head.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("torso03", Part("torso").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("back_foot_r03", Part("back_foot_r").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(head.transform.Find("head_oko03").gameObject.activeSelf);
        Assert.False(head.transform.Find("head_oko01").gameObject.activeSelf);
        Assert.Equal(head.GetComponent<SpriteRenderer>().sortingOrder + 2, head.transform.Find("head_oko03").GetComponent<SpriteRenderer>().sortingOrder);
    }
}
