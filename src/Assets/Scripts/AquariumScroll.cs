using UnityEngine;

// Drags the aquarium up and down, as AchievementScroll does for the status list: the touch moves
// it, and on release it glides on with the speed of the drag until that fades. The callers switch
// it off (enabled = false) while a banner, the inventory or a mini-game is open.
public class AquariumScroll : MonoBehaviour
{
    // From the aquarium's top to its floor: the mini-games shift the floor's pieces by this much.
    const float maxPosy = 29.249f;

    float iPosy;
    float iPosTouch;
    float posy;
    // Where the aquarium rests between drags (its local y). PlayMiniGames puts it back to 0.
    public float fPosy;
    // The tank that the drag moves.
    public GameObject bgAquarium;
    float iTime;
    float fTime;
    float y;
    float desa = 0.3f;
    float speed = 0.5f;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += TouchStart;
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
    }

    void DragAquarium()
    {
        y = Mathf.Clamp(bgAquarium.transform.localPosition.y + Time.deltaTime * speed, 0, maxPosy);
        fPosy = y;
        bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, y, bgAquarium.transform.localPosition.z);

        if (speed > 0)
        {
            speed -= desa;
        }
        else if (speed < 0)
        {
            speed += desa;
        }

        if (speed >= -0.2f && speed <= 0.2f)
        {
            CancelInvoke("DragAquarium");
        }
    }

    void TouchStart(Gesture gesture)
    {
        CancelInvoke("DragAquarium");
        iPosy = gesture.GetTouchToWordlPoint(10).y - fPosy;
        iPosTouch = gesture.GetTouchToWordlPoint(10).y;
        iTime = Time.time;

        speed = 0;
    }

    void TouchDown(Gesture gesture)
    {
        posy = gesture.GetTouchToWordlPoint(10).y;
        bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, Mathf.Clamp(posy - iPosy, 0, maxPosy), bgAquarium.transform.localPosition.z);
    }

    void TouchUp(Gesture gesture)
    {
        fPosy = bgAquarium.transform.localPosition.y;
        InvokeRepeating("DragAquarium", 0f, 0.02f);

        fTime = Time.time;
        if (Mathf.Abs(gesture.GetTouchToWordlPoint(10).y - iPosTouch) > 0.2f && fTime > iTime)
        {
            speed = (gesture.GetTouchToWordlPoint(10).y - iPosTouch) / (fTime - iTime);
        }
    }

    void OnDisable()
    {
        CancelInvoke("DragAquarium");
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
