using UnityEngine;

public class animation_random_start : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Animation anim = GetComponent<Animation>();
        // Waits a random fraction of the clip length, so copies of the same object don't animate
        // in step. The object needs an Animation with a clip.
        float dur = anim.clip.length * UnityEngine.Random.Range(0f, 1f);

        LeanTween.delayedCall(dur, () => {
            // The object may be destroyed during the delay.
            if(anim != null) anim.Play();
        });
        
    }
}
