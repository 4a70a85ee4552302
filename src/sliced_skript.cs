/*
 * Builds a nine-slice style frame from eight children, kus1 to kus8, around this sprite, so the
 * borders keep a fixed world size when the object is scaled. Start zeroes the rotation so the
 * sprite bounds are axis-aligned. It places the corners at the bound corners and the edge pieces
 * at the edge midpoints. It then restores the original rotation and copies the sprite's color onto
 * every transform not named nosliced. FixedUpdate rescales the pieces each step by dividing size
 * by this object's lossy scale.
 */
using UnityEngine;
public class sliced_skript : MonoBehaviour {
	

	Transform stred;
	Transform kus1;
	Transform kus2;
	Transform kus3;
	Transform kus4;
	Transform kus5;
	Transform kus6;
	Transform kus7;
	Transform kus8;

	Transform bordel;

	public float size=1;



	
	void Start () {

		Quaternion rotation= transform.rotation;
		// Bounds are world axis-aligned, so resetting rotation first makes them match the sprite's
		// own edges. The saved rotation is put back in the loop below.
		transform.rotation=Quaternion.Euler(Vector3.zero);



		stred=transform;
		kus1=transform.Find("kus1");
		kus2=transform.Find("kus2");
		kus3=transform.Find("kus3");
		kus4=transform.Find("kus4");
		kus5=transform.Find("kus5");
		kus6=transform.Find("kus6");
		kus7=transform.Find("kus7");
		kus8=transform.Find("kus8");

		kus1.gameObject.SetActive(true);
		kus2.gameObject.SetActive(true);
		kus3.gameObject.SetActive(true);
		kus4.gameObject.SetActive(true);
		kus5.gameObject.SetActive(true);
		kus6.gameObject.SetActive(true);
		kus7.gameObject.SetActive(true);
		kus8.gameObject.SetActive(true);

		// Runs before the positions are set, so every piece already has its layer and order.
		nastav_sorting_layer ();

		bordel =GameObject.Find("bordel").transform;
		// Includes this transform itself, so its own rotation and color are also handled in the
		// loop.
		Transform[] objekty= GetComponentsInChildren<Transform>();

		SpriteRenderer sprite_renderer =GetComponent<SpriteRenderer>();
		// Corners go to the bound corners, kus2 and kus7 to the top and bottom edge centers, and
		// kus4 and kus5 to the left and right edge centers.
		kus1.position=new Vector2(sprite_renderer.bounds.min.x,sprite_renderer.bounds.max.y);
		kus2.position=new Vector2(stred.position.x,sprite_renderer.bounds.max.y);
		kus3.position=new Vector2(sprite_renderer.bounds.max.x,sprite_renderer.bounds.max.y);

		kus4.position=new Vector2(sprite_renderer.bounds.min.x,stred.position.y);
		kus5.position=new Vector2(sprite_renderer.bounds.max.x,stred.position.y);

		kus6.position=new Vector2(sprite_renderer.bounds.min.x,sprite_renderer.bounds.min.y);
		kus7.position=new Vector2(stred.position.x,sprite_renderer.bounds.min.y);
		kus8.position=new Vector2(sprite_renderer.bounds.max.x,sprite_renderer.bounds.min.y);
		

		foreach ( Transform objekt in objekty )
		{
			if (objekt.name.IndexOf("nosliced")==-1){
				objekt.rotation=rotation;

			  if (objekt.GetComponent<SpriteRenderer>()!=null )
				{
				objekt.GetComponent<SpriteRenderer>().color=sprite_renderer.color;
				}
			}
			
		}
		
		
	}
	
	void FixedUpdate () 
	{

		// Dividing by lossyScale cancels this object's scale: with size 1 and a scale of 3, the
		// local scale is 1/3, giving a world scale of 1. The top and bottom pieces correct only y,
		// so they still stretch along x with the object.
		kus2.localScale=new Vector2(1,size/stred.lossyScale.y);
		kus7.localScale=new Vector2(1,size/stred.lossyScale.y);

		// The left and right pieces correct only x and still stretch along y.
		kus4.localScale=new Vector2(size/stred.lossyScale.x,1);
		kus5.localScale=new Vector2(size/stred.lossyScale.x,1);

		// Corners cancel both axes, so they keep a world scale of size in x and y.
		kus1.localScale=new Vector2(size/(stred.lossyScale.x),size/stred.lossyScale.y);
		kus3.localScale=new Vector2(size/(stred.lossyScale.x),size/stred.lossyScale.y);
		kus6.localScale=new Vector2(size/(stred.lossyScale.x),size/stred.lossyScale.y);
		kus8.localScale=new Vector2(size/(stred.lossyScale.x),size/stred.lossyScale.y);



	} 


	void nastav_sorting_layer (){

		Transform[] objekty= GetComponentsInChildren<Transform>();
		foreach ( Transform objekt in objekty )
		{
		    if (objekt.GetComponent<Renderer>()!=null)
			{
				// Every renderer gets the center's sorting layer. Edge pieces draw 5 above the
				// center's order, anything not named stred draws 10 above, and an object named
				// stred keeps its order.
				objekt.GetComponent<Renderer>().sortingLayerName=stred.GetComponent<Renderer>().sortingLayerName;
				
				if (objekt.name=="kus2" || objekt.name=="kus4"  || objekt.name=="kus5"  || objekt.name=="kus7")
				{
					objekt.GetComponent<Renderer>().sortingOrder=stred.GetComponent<Renderer>().sortingOrder+5;
				}
			   else if (objekt.name!="stred")
				{
					objekt.GetComponent<Renderer>().sortingOrder=stred.GetComponent<Renderer>().sortingOrder+10;
				}
				
				
			}
			
		}

	}
}
