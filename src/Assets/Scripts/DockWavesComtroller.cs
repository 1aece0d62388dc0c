/*
 * Starts the wave clip offset by wavesNumber quarters, staggering the waves.
 */
using UnityEngine;

public class DockWavesComtroller : MonoBehaviour
{
    public int wavesNumber;

    private void OnEnable()
    {
        GetComponent<Animator>().Play("WaveGrow", 0, 0.25f * wavesNumber);
    }
}
