// Stand-in for EasyTouch 3 (Hedgehog Team): touch events that the start program raises.
public static class EasyTouch
{
    public enum SwipeType
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Other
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

    public static bool GetEnabled()
    {
        return enabled;
    }

    // A handler that throws is logged, as Unity logs an exception from EasyTouch's Update, and the program goes on.
    public static void RaiseTouchStart(Gesture gesture)
    {
        if (enabled && On_TouchStart != null)
        {
            UnityEngine.Engine.Guard(() => On_TouchStart(gesture));
        }
    }

    public static void RaiseTouchDown(Gesture gesture)
    {
        if (enabled && On_TouchDown != null)
        {
            UnityEngine.Engine.Guard(() => On_TouchDown(gesture));
        }
    }

    public static void RaiseTouchUp(Gesture gesture)
    {
        if (enabled && On_TouchUp != null)
        {
            UnityEngine.Engine.Guard(() => On_TouchUp(gesture));
        }
    }

    public static void RaiseSwipeEnd(Gesture gesture)
    {
        if (enabled && On_SwipeEnd != null)
        {
            UnityEngine.Engine.Guard(() => On_SwipeEnd(gesture));
        }
    }
}
