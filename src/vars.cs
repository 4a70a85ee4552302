using UnityEngine;

/// <summary>
/// One saved level-editor object. save_load writes an array of these as JSON and reads it back,
/// test_level builds the playable level from it. The cleanup in save_load drops the keys that do
/// not apply to an object's type, so a loaded object gets the defaults below for those keys: the
/// values a new editor object has.
/// </summary>
[System.Serializable]
public class vars
{
    /// <summary>
    /// Object name: "hero" is the player, "joint01"/"joint02" are joints, anything else is cloned
    /// from the scene template "&lt;name&gt;_menu".
    /// </summary>
    public string name = "";
    public Vector3 position = Vector3.zero;
    /// <summary>
    /// Euler angles.
    /// </summary>
    public Vector3 rotation = Vector3.zero;
    /// <summary>
    /// Local scale.
    /// </summary>
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;
    /// <summary>
    /// Unique object id; joints refer to it through connected_body_id.
    /// </summary>
    public int id;
    /// <summary>
    /// Group id, 0 = no group. Members of a group are welded together.
    /// </summary>
    public int group_number;
    /// <summary>
    /// Id of the body a joint is attached to, 0 = none.
    /// </summary>
    public int connected_body_id;
    /// <summary>
    /// Collides with others; a non-colliding object becomes a trigger.
    /// </summary>
    public bool collide = true;
    /// <summary>
    /// Static: the Rigidbody is kinematic.
    /// </summary>
    public bool staticc;
    /// <summary>
    /// Rigidbody mass.
    /// </summary>
    public float density = 1;
    /// <summary>
    /// Soft: harmless to the character (gets dobrak_skript).
    /// </summary>
    public bool soft;

    // Hinge joint (joint01).
    public bool limit_angle;
    public float lower_angle;
    public float upper_angle;
    public bool use_motor;
    public float motor_torque;
    public float motor_speed;

    // Slider joint (joint02).
    public bool limit_range;
    public float lower_range;
    public float upper_range;
    public bool use2_motor;
    public float motor_force;
    public float motor2_speed;

    /// <summary>
    /// Label text; the literal "text" means no label.
    /// </summary>
    public string text = "text";
    /// <summary>
    /// Period for the joint's direction flip, 0 = none.
    /// </summary>
    public float timer;
    /// <summary>
    /// Background 1 to 3; the cleanup keeps it only on the hero.
    /// </summary>
    public int background = 1;
    /// <summary>
    /// Level description; the cleanup keeps it only on the hero.
    /// </summary>
    public string description = "";
}
