using UnityEngine;

/// <summary>
/// Follows one touch: its direction, fixed by the larger axis once it has moved, and its offset
/// from where it began.
/// </summary>
public class View_Swipe : MonoBehaviour
{
    public enum SwipeDirection { NONE, UP, DOWN, LEFT, RIGHT }

    // Pixels the touch must move before its direction is fixed.
    private const float MIN_MOVE = 20f;
    private SwipeDirection Now_Swipe = SwipeDirection.NONE;
    private Vector2 Start_Pos;
    private Vector2 Range;
    private bool TOUCH = false;

    // Update is called once per frame
    void Update()
    {
        bool down;
        bool up;
        Vector2 pos;
        // Mouse in the editor, the first touch on a phone, as Input_Check reads them.
        if (Application.isEditor)
        {
            down = Input.GetMouseButtonDown(0);
            up = Input.GetMouseButtonUp(0);
            pos = Input.mousePosition;
        }
        else
        {
            if (Input.touchCount == 0) return;
            Touch touch = Input.touches[0];
            down = touch.phase == TouchPhase.Began;
            up = touch.phase == TouchPhase.Ended;
            pos = touch.position;
        }

        if (down)
        {
            Start_Pos = pos;
            Now_Swipe = SwipeDirection.NONE;
            TOUCH = true;
        }
        if (!TOUCH) return;

        // The range is kept after the touch ends, so it can still be read then.
        Range = pos - Start_Pos;
        if (up)
        {
            Now_Swipe = SwipeDirection.NONE;
            TOUCH = false;
        }
        else if (Now_Swipe == SwipeDirection.NONE && (Mathf.Abs(Range.x) > MIN_MOVE || Mathf.Abs(Range.y) > MIN_MOVE))
        {
            if (Mathf.Abs(Range.x) > Mathf.Abs(Range.y))
            {
                Now_Swipe = Range.x > 0 ? SwipeDirection.RIGHT : SwipeDirection.LEFT;
            }
            else
            {
                Now_Swipe = Range.y > 0 ? SwipeDirection.UP : SwipeDirection.DOWN;
            }
        }
    }

    public SwipeDirection GetNowSwipe()
    {
        return Now_Swipe;
    }

    public Vector2 GetSwipeRangeVec()
    {
        return Range;
    }
}
