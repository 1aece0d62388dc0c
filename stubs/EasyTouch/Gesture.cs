// Stand-in for EasyTouch 3 (Hedgehog Team): the touch that an event reports.
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public int touchCount = 1;
    public Vector2 position;
    public EasyTouch.SwipeType swipe;
    public GameObject pickObject;

    // The world point under position, z in front of an orthographic camera (or at world z when worldZ).
    public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false, Camera cam = null)
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        if (cam == null)
        {
            return new Vector3(position.x, position.y, z);
        }
        Vector3 eye = cam.transform.position;
        float height = cam.orthographicSize * 2;
        float x = eye.x + (position.x / Screen.width - 0.5f) * height * cam.aspect;
        float y = eye.y + (position.y / Screen.height - 0.5f) * height;
        return new Vector3(x, y, worldZ ? z : eye.z + z);
    }
}
