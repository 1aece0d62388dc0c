/*
 * Drags this object vertically by touch, keeping its local y between 0 and 15, and lets it coast
 * after release. TouchStart records the finger offset, start point and time. TouchDown follows the
 * finger. TouchUp turns distance over elapsed time into a speed and runs DragStatus every 0.02 s
 * until that speed decays.
 */
using UnityEngine;

public class AchievementScroll : MonoBehaviour
{
    float iPosy;
    float iPosTouch;
    float posy;
    float fPosy;
    float iTime;
    float fTime;
    float y;
    float desa = 0.3f;
    float speed = 0.5f;

    private void OnEnable()
    {
        fPosy = 0;
        EasyTouch.On_TouchStart += TouchStart;
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
    }

    void DragStatus()
    {
        y = Mathf.Clamp(transform.localPosition.y + Time.deltaTime * speed, 0, 15);
        fPosy = y;
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);

        if(speed > 0)
        {
            // Each tick moves speed 0.3 toward zero. A fling of 3 stops after about ten ticks, and
            // a speed of 0.25 lands on -0.05, which is also inside the stop band.
            speed -= desa;
        } else if (speed < 0)
        {
            speed += desa;
        }
        
        if(speed >= -0.2f && speed <= 0.2f )
        {
            CancelInvoke("DragStatus");
        }
        
    }

    void TouchStart(Gesture gesture)
    {
        CancelInvoke("DragStatus");
        iPosy = gesture.GetTouchToWordlPoint(10).y - fPosy;
        iPosTouch= gesture.GetTouchToWordlPoint(10).y;
        iTime = Time.time;

        speed = 0;
        
    }

    void TouchDown(Gesture gesture)
    {
        posy = gesture.GetTouchToWordlPoint(10).y;
        transform.localPosition = new Vector3(0, Mathf.Clamp(posy - iPosy, 0, 15), 0);
    }

    void TouchUp(Gesture gesture)
    {
        fPosy = transform.localPosition.y;
        InvokeRepeating("DragStatus",0f,0.02f);

        fTime = Time.time;
        // A move of 0.2 units or less keeps the zero speed set in TouchStart, so coasting cancels
        // on its first tick.
        if (Mathf.Abs(gesture.GetTouchToWordlPoint(10).y - iPosTouch) > 0.2f)
        {
            speed = (gesture.GetTouchToWordlPoint(10).y - iPosTouch) / (fTime - iTime);
        }

    }


    void OnDisable()
    {

        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }


    void OnDestroy()
    {

        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
}
