/*
 * Turns one touch into at most one swipe or tap. Touch-down records the start point and arms the
 * gesture, and it schedules Invalidate to disarm it after timeLimit seconds. A drag past a pixel
 * threshold fires one direction and disarms the gesture. Lifting the finger while it is still
 * armed fires a tap. Every release also adds the straight-line touch length to a static total,
 * which GetTotalDistance converts to whole centimetres.
 */
using UnityEngine;

public class SwipeController : Touchable {
    public static event EventExtensions.EventDelegate SwipeStartedEvent;
    public static event EventExtensions.EventDelegate<Direction> SwipeEvent;
    public static event EventExtensions.EventDelegate TapEvent;

    public static SwipeController instance;

    private bool valid = false;
    private Touch startTouch;

    /// <summary>
    /// Seconds a touch stays armed. After this, a release no longer counts as a tap.
    /// </summary>
    private float timeLimit = 2f;
    private float swipeThreshold = 0f;
    private float horizontalSwipeThreshold = 0f;

    public bool isSwipeAreaSquare = false;

    public static float totalSwipeDistance = 0f;
    
    private static float pixelToCentimeterRatio = 0f;

    private readonly bool loggingEnabled = false;

    void Awake() {
        instance = this;

        // The threshold is 4.5% of the shorter screen side. On 1080x1920 that is 48.6 px
        // vertically and 97.2 px horizontally, since horizontal swipes need twice the distance
        // unless the area is square.
        if (Screen.width > Screen.height) {
            swipeThreshold = Screen.height * 0.045f;
        } else {
            swipeThreshold = Screen.width * 0.045f;
        }

        horizontalSwipeThreshold = swipeThreshold * 2f;

        // Screen.dpi reports 0 when unknown, so 220 is used instead. The ratio is 2.5 per inch of
        // pixels, so at 220 dpi a 220 px drag counts as 2.5.
        float dpi = Mathf.Approximately(Screen.dpi, 0) ? 220 : Screen.dpi;
        pixelToCentimeterRatio = 1.0f / dpi * 2.5f;
    }

    public override void OnTouchDown(Touch t) {
	    base.OnTouchDown(t);

        EventExtensions.EventExtensions.Fire(SwipeStartedEvent);

        this.Reinvoke(Invalidate, timeLimit);
        startTouch = t;
        valid = true;
    }

    public override void OnTouchDrag(Touch t) {
	    base.OnTouchDrag(t);
	    
        Vector2 delta = t.position - startTouch.position;

        if (valid) {
            // Horizontal checks run first, so a diagonal drag that passes both thresholds resolves
            // to Left or Right.
            if (delta.x < -horizontalSwipeThreshold) {
                FireSwipe(t, Direction.Left);
            } else if (delta.x > horizontalSwipeThreshold) {
                FireSwipe(t, Direction.Right);
            } else if (delta.y > swipeThreshold) {
                FireSwipe(t, Direction.Forward);
            } else if (delta.y < -swipeThreshold) {
                FireSwipe(t, Direction.Backward);
            }
        }
    }

    public override void OnTouchStay(Touch t) {
        base.OnTouchStay(t);
    }

    public override void OnTouchUp(Touch t) {
        base.OnTouchUp(t);

        // This runs on every release, taps and swipes alike. After a swipe, startTouch is the
        // point where the swipe fired.
        totalSwipeDistance += Vector2.Distance(t.position, startTouch.position);

	    // valid is still true only if no swipe fired and Invalidate has not yet run.
	    if (valid) {
	        EventExtensions.EventExtensions.Fire(TapEvent);

	        // Cancels the pending Invalidate, and any other Invoke on this component.
	        CancelInvoke();
            valid = false;
        }
    }

    private void FireSwipe(Touch t, Direction direction) {
        EventExtensions.EventExtensions.Fire(SwipeEvent, direction);
        // Resets the origin and disarms, so no second swipe fires until the next touch-down.
        startTouch = t;
        valid = false;
    }

    public void Invalidate() {
        valid = false;
    }

    /// <summary>
    /// The square shape uses equal thresholds on both axes. Otherwise horizontal swipes need double
    /// the distance.
    /// </summary>
    public void ToggleSwipeShape() {
        if (isSwipeAreaSquare) {
            isSwipeAreaSquare = false;
            horizontalSwipeThreshold = swipeThreshold * 2f;
        }
        else {
            isSwipeAreaSquare = true;
            horizontalSwipeThreshold = swipeThreshold;
        }
    }
    
    public static void ResetTotalDistance() {
      	totalSwipeDistance = 0f;
    }

    public static int GetTotalDistance() {
        // ToFloorInt rounds down, so totals under one centimetre read as 0.
        return (totalSwipeDistance * pixelToCentimeterRatio).ToFloorInt();
    }
}
