/*
 * Each frame copies the world x and/or y of kopirovany_gameobject onto this object; because a
 * Vector2 is assigned, position z becomes 0.
 */
using UnityEngine;

public class nastav_position : MonoBehaviour
{
    public Transform kopirovany_gameobject;
    public Vector2 offset;
    public bool x = true;
    public bool y = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Update()
    {
        if (x)
        {
            transform.position = new Vector2(kopirovany_gameobject.position.x,transform.position.y);
        }
        if (y)
        {
            transform.position = new Vector2(transform.position.x, kopirovany_gameobject.position.y);
        }
    }
}
