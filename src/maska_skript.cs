using UnityEngine;

/// <summary>
/// Sets up sprite masking: this sprite gets the masked material, the mask a visible or colourless
/// mask material.
/// </summary>
public class maska_skript : MonoBehaviour {

    public SpriteRenderer maska;
    public bool mask_visible;

	// Use this for initialization
	void Start ()
    {
        Material mat = Instantiate(Resources.Load("maska/sprite_masked", typeof(Material)) as Material);
        // Each sprite raises the render queue of its own copy, so the shared asset keeps its value.
        mat.renderQueue++;
        GetComponent<SpriteRenderer>().material = mat;

        maska.sortingLayerName = "pozadie";
        // The mask goes to the back of the background layer so it is drawn before what it masks.
        maska.sortingOrder = -9999;
        if (mask_visible)
        {
            Material mat2 = Instantiate(Resources.Load("maska/sprite_mask", typeof(Material)) as Material);
            mat2.renderQueue++;
            maska.material = mat2;
        }
        else
        {
            Material mat3 = Instantiate(Resources.Load("maska/sprite_mask_collor_off", typeof(Material)) as Material);
            mat3.renderQueue++;
            maska.material = mat3;
        }
    }
}
