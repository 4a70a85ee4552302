using UnityEngine;

/// <summary>
/// Properties of one level-editor object: its saved vars record and flags telling which settings
/// of the property panel apply to its type.
/// </summary>
public class vlastnosti_obj : MonoBehaviour
{
    /// <summary>
    /// The object's saved data.
    /// </summary>
    public vars vars = new vars();
    /// <summary>
    /// Body a joint object is connected to, resolved from vars.connected_body_id.
    /// </summary>
    public Rigidbody connected_body;
    public bool ukaz_color;
    public bool ukaz_collide;
    public bool ukaz_density;
    public bool ukaz_soft;
    /// <summary>
    /// Scale the object uniformly.
    /// </summary>
    public bool moj_keep_ratio;
}
