/*
 * Turns on shadow casting and receiving for this object's renderer at start, also in the editor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ShadowCaster : MonoBehaviour
{
	void Start ()
	{
		GetComponent<Renderer>().shadowCastingMode=UnityEngine.Rendering.ShadowCastingMode.On;
		GetComponent<Renderer>().receiveShadows=true;
	}

	void Update ()
	{
	
	}
}
