using UnityEngine;

/// <summary>
/// Detects touch swipes and taps.
/// </summary>
public class SwipeManager : MonoBehaviour
{
    /// <summary>
    /// Swipe detected this frame; None when there was none.
    /// </summary>
    public static Swipes direction = Swipes.None;

    /// <summary>
    /// A press that moves less than this many pixels is a Tap.
    /// </summary>
    private static float min_dlzka = 50;

    private Vector2 zaciatok;
    // What the last Update left in direction. A report goes at the next Update; a value another
    // script wrote after a quiet frame (akcia_skript's Tap) is kept until the Update after.
    private static Swipes posledny = Swipes.None;

    void Update()
    {
        if (posledny != Swipes.None)
        {
            direction = Swipes.None;
        }

        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                zaciatok = t.position;
            }
            if (t.phase == TouchPhase.Ended)
            {
                direction = smer(t.position - zaciatok);
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                zaciatok = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                direction = smer((Vector2)Input.mousePosition - zaciatok);
            }
        }
        posledny = direction;
    }

    /// <summary>
    /// One of eight directions, each covering 45 degrees around its axis or diagonal; a short
    /// move is a Tap.
    /// </summary>
    static Swipes smer(Vector2 posun)
    {
        if (posun.magnitude < min_dlzka)
        {
            return Swipes.Tap;
        }
        // tan 22.5 degrees: nearer an axis than this is straight, else diagonal.
        float sklon = 0.4142f;
        if (Mathf.Abs(posun.y) < Mathf.Abs(posun.x) * sklon)
        {
            return posun.x > 0 ? Swipes.Right : Swipes.Left;
        }
        if (Mathf.Abs(posun.x) < Mathf.Abs(posun.y) * sklon)
        {
            return posun.y > 0 ? Swipes.Up : Swipes.Down;
        }
        if (posun.y > 0)
        {
            return posun.x > 0 ? Swipes.TopRight : Swipes.TopLeft;
        }
        return posun.x > 0 ? Swipes.BottomRight : Swipes.BottomLeft;
    }
}
