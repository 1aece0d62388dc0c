/*
 * Starts WaveMovement offset by waveNumber quarter cycles, so the waves move out of phase.
 */
using UnityEngine;

public class WaveController : MonoBehaviour {
    public int waveNumber;
    private void OnEnable()
    {
       GetComponent<Animator>().Play("WaveMovement",0,waveNumber*.25f);      
    }
}
