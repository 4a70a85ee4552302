/*
 * Sets the alpha of this object's color to the inspector value at start, and nastav_alfu can be
 * called again after alpha changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class set_alpha : MonoBehaviour
{
	public float alpha;
	public bool vratane_deti=true;

	void Start ()
	{
		nastav_alfu ();
	}
	public void nastav_alfu ()
	{
		// A UI Image wins first. Otherwise vratane_deti picks a zero-duration LeanTween alpha over
		// editing this object's SpriteRenderer directly.
		if (GetComponent<Image>()!=null)
		{
			Image image =GetComponent<Image>();
			Color color=image.color;
			color.a=alpha;
			image.color=color;
		}
		else if (vratane_deti)
		{
			LeanTween.alpha (gameObject, alpha, 0);
		}else{
			SpriteRenderer sprite=GetComponent<SpriteRenderer>();
			Color color=sprite.color;
			color.a=alpha;
			sprite.color=color;
		}
	}
}
