/// <summary>
/// Swipe directions reported by SwipeManager; None when no swipe happened this frame.
/// </summary>
public enum Swipes
{
    None,
    Tap,
    Up,
    Down,
    Left,
    Right,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
