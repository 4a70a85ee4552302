/*
 * Keeps an orthographic camera following a target object chosen by scene, with a smoothed chase,
 * an optional random shake and a horizontal clamp between two marker objects. Start2 picks the
 * target and snaps onto it. It reads the border markers and saves backup copies of the border,
 * target and sway speed. It also finds the movement controller that FixedUpdate reads each physics
 * step to pick a faster horizontal sway while the player moves. FixedUpdate rescales the view,
 * builds a goal from the target gap and the offsets, clamps its x and moves part of the way there.
 */
using UnityEngine;

public class Awesome2DCamera : MonoBehaviour
{
    public float velkost;
  
    [HideInInspector]
    public float shakeDuration;
    [HideInInspector]
    public float shakeAmount = 10f;
    [HideInInspector]
    public float rychlost_svengu_zaloha;
    public float rychlost_svengu = 1;
    public Vector3 bike_vec;
    private float interpVelocity;
    public GameObject target;
    [HideInInspector]
    public GameObject target_zaloha;
    public Vector3 offset;
    private Vector3 targetPos;
    [HideInInspector]
    public float border_left = -999999f;
    [HideInInspector]
    public float border_right = 999999f;
    private float border_right_zaloha;
    [HideInInspector]
    public float border_right_docasny;
    private float minX;
    private float maxX;
    public float facing_offset;
    [HideInInspector]
    public float facing_offset2;

    private move_controller_script mc;
    void Start()
    {
        Start2(); 
    }
    

    public void Start2()
    {
        // velkost is the base size that FixedUpdate multiplies by koef_size every step.
        velkost = Camera.main.orthographicSize;
        // In the _menu scene the camera follows kancel02_target; elsewhere it follows
        // ragdoll_panko/head, or bordel when the head is missing. A null result from Find makes
        // the snap below throw.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "_menu")
        {
            target = GameObject.Find("kancel02_target");
        }
        else
        {
            if (GameObject.Find("ragdoll_panko/head") != null)
            {
                target = GameObject.Find("ragdoll_panko/head");
            }
            else
            {
                target = GameObject.Find("bordel");
            }
        }
        
       
        
        facing_offset2 = facing_offset;
    

        // The camera snaps its x and y to the target but keeps its own z. targetPos takes that z
        // and keeps it, because later steps write only its x and y.
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
        targetPos = transform.position;

        if (GameObject.Find("border_left") != null)
        {
            border_left = GameObject.Find("border_left").transform.position.x;
        }
        if (GameObject.Find("border_right") != null)
        {
            border_right = GameObject.Find("border_right").transform.position.x;
        }
        border_right_zaloha = border_right;
        target_zaloha = target;
        rychlost_svengu_zaloha = rychlost_svengu;
        // Requires panko/ragdoll_panko with a move_controller_script; FixedUpdate reads its move
        // value every step.
        mc = GameObject.Find("panko/ragdoll_panko").GetComponent<move_controller_script>();
    }
    void FixedUpdate()
    {
        if(target)
        {
                    //---------------------------------- Sekcia pre shake ------------------------------------
                    Vector3 shakePosition = Vector3.zero;
                    // Inside FixedUpdate, Time.deltaTime is the fixed step, so shakeDuration
                    // counts down in seconds. The random offset, up to shakeAmount, is added after
                    // the lerp below.
                    if(shakeDuration > 0)
                    {
                        shakePosition = UnityEngine.Random.insideUnitCircle * shakeAmount;
                        shakeDuration -= Time.deltaTime;
                    }
                    //---------------------------------- END OF Sekcia pre shake ------------------------------------

            Vector3 strana_offset = new Vector3(facing_offset2, 0, 0);
            
            // border_right is reset to its saved value every step, so a value written to it
            // elsewhere is replaced before the clamp uses it.
            border_right = border_right_zaloha;
            
            // rychlost_svengu is overwritten every step, so the Inspector value only seeds
            // rychlost_svengu_zaloha. It is 3 while mc.move is nonzero and 1 otherwise.
            if(mc.move != 0)
            {
                rychlost_svengu = 3;
            }
            else
            {
                rychlost_svengu = 1;
            }

            //Aby pri zapnutom fullscreene kamera nebola príliš na lavo/pravo od hraníc
            Camera.main.orthographicSize = velkost * koef_size();
            // koef_size makes the size velkost*(height/width)/1.6, and this line multiplies by
            // width/height, so the half width is always velkost/1.6. Example: velkost 5 gives
            // 3.125 world units, and with border_left 0 minX is 3.125.
            float camera_to_border = Camera.main.orthographicSize * Screen.width / Screen.height;
            minX = border_left + camera_to_border;
            maxX = border_right - camera_to_border;
   
            Vector3 posNoZ = transform.position;
            posNoZ.z = target.transform.position.z;
            Vector3 targetDirection = (target.transform.position - posNoZ);

            // The chase step is direction * distance * 10 * dt, which is 10*dt of the gap. At a
            // 0.02 s step the goal moves 0.2 of the way to the target, before offset, bike_vec and
            // the facing offset are added.
            interpVelocity = targetDirection.magnitude * 10f;
            // x scales the facing offset and the chase step by rychlost_svengu, while y below uses
            // 1. So horizontal catch-up speeds up while moving and vertical does not.
            targetPos.x = (transform.position + offset + strana_offset * rychlost_svengu + bike_vec + targetDirection.normalized * interpVelocity * Time.deltaTime * rychlost_svengu).x;
            targetPos.y = (transform.position + offset + strana_offset * 1 + bike_vec + targetDirection.normalized * interpVelocity * Time.deltaTime * 1).y;

            // When the level is narrower than the view, minX exceeds maxX and the second clamp
            // wins, pinning x to maxX.
            targetPos.x = targetPos.x < minX ? minX : targetPos.x;
            targetPos.x = targetPos.x > maxX ? maxX : targetPos.x;

            // y jumps straight to its goal, so after this line only x differs from targetPos and
            // only x is smoothed by the lerp.
            transform.position = new Vector3(transform.position.x, targetPos.y, transform.position.z);
            
            // Each step covers a quarter of the remaining gap: a 4 unit gap becomes 3, then 2.25.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.25f) + shakePosition;
        }
    }
    /// <summary>
    /// Example: a 1920x1080 landscape screen gives 0.5625/1.6, about 0.35, and a portrait screen
    /// with height 1.6 times its width gives exactly 1.
    /// </summary>
    float koef_size()
    {
        float vys = 1.6f;
        float aktualna_hodnota = (float)Screen.height / (float)Screen.width;
        float koef = aktualna_hodnota / vys;

        return koef;
    }
}
