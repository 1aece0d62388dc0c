/*
 * Moves to GetTouchToWordlPoint(10) and emits one particle when a touch lands on nothing or on an
 * object whose name contains "Fish".
 */
using UnityEngine;

public class ParticlesAquarium : MonoBehaviour
{

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == null || gesture.pickObject.name.Contains("Fish"))
        {
            transform.position = gesture.GetTouchToWordlPoint(10);
            GetComponent<ParticleSystem>().Emit(1);
        }
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
