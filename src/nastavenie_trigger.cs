using UnityEngine;

/// <summary>
/// Holds a strength value for a trigger.
/// </summary>
public class nastavenie_trigger : MonoBehaviour
{
    
    public float sila = 50;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
