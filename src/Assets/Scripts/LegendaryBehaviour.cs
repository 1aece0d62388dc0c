/*
 * Places a floating fish at one of six shared positions, bobs it up and down, and reacts to
 * touches with a small chance of a currency reward. The static randomPositions list is shared by
 * every instance. Each OnEnable takes a random entry and removes it, so up to six instances
 * enabled together get distinct spots. The list is refilled only when found empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LegendaryBehaviour : MonoBehaviour {
    ParticleSystem.EmissionModule emi; 
    IEnumerator bubblesOff;
    public Animator jewelCoinCount;

    static List<Vector3> randomPositions = new List<Vector3>
    {
        new Vector3(-7.15f, -30.949f, 0f),
        new Vector3(-4.113f, -32.019f, 0f),
        new Vector3(-1.2f, -34.019f, 0f),
        new Vector3(2.137f, -33.252f, 0f),
        new Vector3(4.9f, -31.739f, 0f),
        new Vector3(7.5f, -33.319f, 0f),
    };

    void OnEnable ()
    {
        EasyTouch.On_TouchStart += On_TouchStart;

        if (randomPositions.Count == 0)
        {
            randomPositions = new List<Vector3>
            {
                new Vector3(-7.15f, -30.949f, 0f),
                new Vector3(-4.113f, -32.019f, 0f),
                new Vector3(-1.2f, -34.019f, 0f),
                new Vector3(2.137f, -33.252f, 0f),
                new Vector3(4.9f, -31.739f, 0f),
                new Vector3(7.5f, -33.319f, 0f),
            };
        }

        emi = GetComponent<ParticleSystem>().emission;
        bubblesOff = BubbleParticlesOff();

        int randomPosIndx = Random.Range(0, randomPositions.Count);
        transform.localPosition = randomPositions[randomPosIndx];
        randomPositions.RemoveAt(randomPosIndx);

        // x scale is the sign of the x position, mirroring fish placed left of zero.
        transform.localScale = new Vector3(Mathf.Sign(transform.localPosition.x), 1, 1);

        startYPosition = transform.localPosition.y;
        randomStart = Random.Range(0f, 50f);
        // MoveFish runs every 0.02 seconds until OnDisable cancels it.
        InvokeRepeating("MoveFish", 0f, 0.02f);
    }

    float startYPosition;
    float randomStart;
    void MoveFish ()
    {
        Vector3 temp = transform.localPosition;

        // Halving the sine keeps y within 0.5 of its start. The random phase from 0 to 50 keeps
        // instances out of step.
        temp.y = startYPosition + Mathf.Sin(Time.time + randomStart) / 2;

        transform.localPosition = temp;
    }

    IEnumerator BubbleParticlesOff()
    {
        yield return new WaitForSeconds(0.5f);
        emi.rateOverTime = 0f;
    }

    void On_TouchStart(Gesture gesture) {
        if(gesture.pickObject == gameObject) {
            // AUDIO SFX
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
            transform.GetComponent<Animator>().SetTrigger("Touched");

            // Restarting the stored coroutine resets the 0.5-second timer before emission drops
            // back to zero.
            emi.rateOverTime = 10f;
            StopCoroutine(bubblesOff);
            bubblesOff = BubbleParticlesOff();
            StartCoroutine(bubblesOff);

            // The integer Range excludes 600, leaving 600 outcomes. 0 grants a jewel (1 in 600), 1
            // to 8 grant a coin (8 in 600), and the rest grant nothing.
            int randomReward = Random.Range(0, 600);
            if (randomReward == 0)
            {
            // PARTICLE
            CoinParticle.particlePosition = transform.position;
            CoinParticle.CallNonStaticEmission(1, 0);

            // AUDIO SFX
            GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1.0f);

            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 1);
            jewelCoinCount.SetBool("Enter", true);
            }
            else if (randomReward >= 1 && randomReward < 9)
            {
                // PARTICLE
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(1, 1);

                // AUDIO SFX
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1.0f);

                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }
        }
    }

    /// <summary>
    /// The handler added in OnEnable is removed here, and the bobbing stops.
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        CancelInvoke("MoveFish");
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

}
