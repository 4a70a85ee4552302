/*
 * Turns arrow keys and swipes reported by SwipeManager into movement flags and manages the
 * on-screen control buttons. Update runs each frame: after a failure it only clears left and
 * right. Otherwise it sets pose, left/right and jump flags, treats Tap as stop, then hides
 * controls once the level ends. joystick01_vec packs the flags into a vector, with x for direction
 * and y for pose or tilt. State is shared through statics: move_controller_script.cupenie and
 * vysenie are read, SwipeManager.direction is both read and rewritten, and _game.failed_vybehlo
 * and well_done_vybehlo decide shutdown.
 */
using UnityEngine;

public class _ovladanie : MonoBehaviour
{
    /// <summary>
    /// This flag is static, so it outlives the scene, which is why Awake resets it. While it is
    /// true, pose_down adds no y in joystick01_vec.
    /// </summary>
    public static bool pose_btn_vyfarbeny = false;

    private bool pose_btn_hore = true;
    [HideInInspector] public bool left_down;
    [HideInInspector] public bool right_down;
    [HideInInspector] public bool jump_down;
    [HideInInspector] public bool pose_down;
    private RectTransform pose_obr;
    private bool pose_btn_hore_vysenie;
    private RaycastHit hit;  //Toto je pre touch input
    private GameObject myCanvas;
    private bool fading_failed_zapnuty = false;
    private float alpha_orig;

    public static bool tilt_left_down;
    public static bool tilt_right_down;
    private RectTransform tilt_right_btn;
    private RectTransform tilt_left_btn;
    private RectTransform jump_btn;

    /// <summary>
    /// Needs the children pose_btn/obr, tilt_right_btn, tilt_left_btn, jump_btn, left_btn and
    /// right_btn. It resets the flags and starts in non-tilt mode with the jump button shown.
    /// </summary>
    private void Awake()
    {
        pose_btn_vyfarbeny = false;
        left_down = false;
        right_down = false;
        jump_down = false;
        pose_down = false;

        pose_obr = transform.Find("pose_btn/obr").GetComponent<RectTransform>();
        tilt_right_btn = transform.Find("tilt_right_btn").GetComponent<RectTransform>();
        tilt_left_btn = transform.Find("tilt_left_btn").GetComponent<RectTransform>();
        jump_btn = transform.Find("jump_btn").GetComponent<RectTransform>();
        myCanvas = GameObject.Find("Canvas");


        nastav_buttony();
        zapni_ovladanie_tilt(false);
    }
    public void nastav_buttony()
    {
        transform.Find("left_btn").gameObject.SetActive(true);
        transform.Find("right_btn").gameObject.SetActive(true);
        transform.Find("jump_btn").gameObject.SetActive(true);
        transform.Find("pose_btn").gameObject.SetActive(true);
    }
  
    // Update is called once per frame
    void Update()
    {
        // After a failure, left and right are cleared every frame and nothing else is read, so
        // jump_down and pose_down keep their last values.
        if (_game.failed_vybehlo)
        {
            left_down = false;
            right_down = false;
            return;
        }


        // ------------ pose - hore alebo dole 
        if (Input.GetKeyDown(KeyCode.DownArrow) || SwipeManager.direction == Swipes.Down || SwipeManager.direction == Swipes.BottomRight || SwipeManager.direction == Swipes.BottomLeft)
        {
            if (move_controller_script.cupenie == 0)  //  ak som hore
            {
                pose_down = true;

                if (left_down == false && right_down == true) SwipeManager.direction = Swipes.Down;
                if (left_down == true && right_down == false) SwipeManager.direction = Swipes.BottomLeft;
                if (left_down == false && right_down == true) SwipeManager.direction = Swipes.BottomRight;
            }
        }


        // ----------------------------- left alebo right
        if (Input.GetKeyDown(KeyCode.RightArrow) || SwipeManager.direction == Swipes.Right || SwipeManager.direction == Swipes.TopRight || SwipeManager.direction == Swipes.BottomRight)
        {
            left_down = false;
            right_down = true;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) || SwipeManager.direction == Swipes.Left || SwipeManager.direction == Swipes.TopLeft || SwipeManager.direction == Swipes.BottomLeft)
        {
            left_down = true;
            right_down = false;
        }


        // -------------------- jump hore
        if (Input.GetKeyDown(KeyCode.UpArrow) || SwipeManager.direction == Swipes.Up || SwipeManager.direction == Swipes.TopLeft || SwipeManager.direction == Swipes.TopRight)
        {
            if (move_controller_script.cupenie == 0) jump_down = true;
            else
            {
                pose_down = true;
            }
        }

        // pre mobily!!

        if (Input.GetKeyDown(KeyCode.Space)  || SwipeManager.direction == Swipes.Tap)
        {
            left_down = false;
            right_down = false;
        }


        // jump_down lasts while a swipe is reported or the Up key goes down; a frame with neither
        // clears it.
        if (SwipeManager.direction == Swipes.None && !Input.GetKeyDown(KeyCode.UpArrow)) jump_down = false;


        joystick01_vec();
        
        cekuj_vypnutie();
    }
    /// <summary>
    /// Right wins when both flags are set because it is checked second. Pose gives y -0.9 when
    /// cupenie is 0 and 0.9 otherwise. A held tilt then overrides y, and tilt right beats tilt
    /// left. Example: right_down and pose_down with cupenie 0 give (1, -0.9).
    /// </summary>
    public Vector2 joystick01_vec()
    {
        Vector2 vec = Vector2.zero;

        if(left_down)
        {
            vec = new Vector2(-1, 0);
        }
        if(right_down)
        {
            vec = new Vector2(1, 0);
        }
        if(pose_down && pose_btn_vyfarbeny == false)
        {
            if (move_controller_script.cupenie == 0) vec.y = -0.9f;
            else vec.y = 0.9f;
        }
        if (tilt_left_down) vec.y = -0.9f;
        if (tilt_right_down) vec.y = 0.9f;

        return vec;
    }
    /// <summary>
    /// Once well_done_vybehlo is set, the whole control object is deactivated, which also stops
    /// Update. On failure, fading_failed_zapnuty makes the rest run once: the button images and the
    /// tilt and pose buttons are hidden, while jump_btn stays active without its image.
    /// </summary>
    private void cekuj_vypnutie()
    {
        if (this.gameObject != null && _game.well_done_vybehlo)    this.gameObject.SetActive(false);
        if (this.gameObject != null && _game.failed_vybehlo && fading_failed_zapnuty == false)
        {
            fading_failed_zapnuty = true;

            transform.Find("jump_btn").gameObject.SetActive(true);

            transform.Find("left_btn/obr").gameObject.SetActive(false);
            transform.Find("right_btn/obr").gameObject.SetActive(false);
            transform.Find("jump_btn/obr").gameObject.SetActive(false);

            transform.Find("tilt_left_btn").gameObject.SetActive(false);
            transform.Find("tilt_right_btn").gameObject.SetActive(false);
            transform.Find("pose_btn").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Rotates the pose icon with LeanTween, cancelling any running tween first so rotations do not
    /// stack. The icon turns to 0 degrees when cupenie is 1, 180 when it is 0, and 0 over 0.5 s
    /// while vysenie is true. pose_btn_hore and pose_btn_hore_vysenie remember the last state, so
    /// each rotation starts once per change.
    /// </summary>
    private void cekuj_natocenie_pose()
    {
        if(move_controller_script.vysenie == false)
        {
            if(move_controller_script.cupenie == 1 && pose_btn_hore == true)
            {
                pose_btn_hore = false;
                LeanTween.cancel(pose_obr.gameObject);
                LeanTween.rotateZ(pose_obr.gameObject, 0, 0.2f);
            }
            if(move_controller_script.cupenie == 0)
            {
                if(pose_btn_hore == false || pose_btn_hore_vysenie == true)
                {
                    pose_btn_hore = true;
                    LeanTween.cancel(pose_obr.gameObject);
                    LeanTween.rotateZ(pose_obr.gameObject, 180, 0.2f);
                }
            }
            pose_btn_hore_vysenie = false;
        }
        

        if(move_controller_script.vysenie == true && pose_btn_hore_vysenie == false)
        {
            pose_btn_hore_vysenie = true;
            LeanTween.cancel(pose_obr.gameObject);
            LeanTween.rotateZ(pose_obr.gameObject, 0, 0.5f);
        }
    }
    /// <summary>
    /// All three buttons are hidden first, then either both tilt buttons or the jump button is
    /// shown, never both.
    /// </summary>
    public void zapni_ovladanie_tilt(bool tilt)
    {
        tilt_right_btn.gameObject.SetActive(false);
        tilt_left_btn.gameObject.SetActive(false);
        jump_btn.gameObject.SetActive(false);

        if(tilt)
        {
            tilt_right_btn.gameObject.SetActive(true);
            tilt_left_btn.gameObject.SetActive(true);
        }
        else
        {
            jump_btn.gameObject.SetActive(true);
        }
    }
}
