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

    public static void RaiseTouchStart(Gesture gesture)
    {
        if (enabled && On_TouchStart != null)
        {
            // Each handler on its own: an exception is logged and the others still run, as in Unity.
            foreach (TouchStartHandler handler in On_TouchStart.GetInvocationList())
            {
                UnityEngine.Engine.Guard(() => handler(gesture));
            }
        }
    }

    public static void RaiseTouchDown(Gesture gesture)
    {
        if (enabled && On_TouchDown != null)
        {
            foreach (TouchDownHandler handler in On_TouchDown.GetInvocationList())
            {
                UnityEngine.Engine.Guard(() => handler(gesture));
            }
        }
    }

    public static void RaiseTouchUp(Gesture gesture)
    {
        if (enabled && On_TouchUp != null)
        {
            foreach (TouchUpHandler handler in On_TouchUp.GetInvocationList())
            {
                UnityEngine.Engine.Guard(() => handler(gesture));
            }
        }
    }

    public static void RaiseSwipeEnd(Gesture gesture)
    {
        if (enabled && On_SwipeEnd != null)
        {
            foreach (SwipeEndHandler handler in On_SwipeEnd.GetInvocationList())
            {
                UnityEngine.Engine.Guard(() => handler(gesture));
            }
        }
    }
}
