// Stand-in for EasyTouch 3 (Hedgehog Team): touch events that the start program raises.
public static class EasyTouch
{
    // The four sides as MiniGame1 numbers them (0-3).
    public enum SwipeType
    {
        Left,
        Right,
        Up,
        Down
    }

    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;
    public static event SwipeEndHandler On_SwipeEnd;

    private static bool enabled = true;

    public static void SetEnabled(bool enable)
    {
        enabled = enable;
    }

    public static void RaiseTouchStart(Gesture gesture)
    {
        Raise(On_TouchStart, gesture);
    }

    public static void RaiseTouchDown(Gesture gesture)
    {
        Raise(On_TouchDown, gesture);
    }

    public static void RaiseTouchUp(Gesture gesture)
    {
        Raise(On_TouchUp, gesture);
    }

    public static void RaiseSwipeEnd(Gesture gesture)
    {
        Raise(On_SwipeEnd, gesture);
    }

    // Each handler on its own: one that throws is logged, and the others still get the touch.
    static void Raise(System.Delegate handlers, Gesture gesture)
    {
        foreach (var handler in enabled && handlers != null ? handlers.GetInvocationList() : new System.Delegate[0])
        {
            try
            {
                handler.DynamicInvoke(gesture);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                UnityEngine.Engine.Log(e.InnerException);
            }
        }
    }
}
