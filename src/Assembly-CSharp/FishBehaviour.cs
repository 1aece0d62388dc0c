/*
 * Drives a tappable fish that swims back and forth across a tank and darts away from nearby
 * touches. OnEnable subscribes On_TouchStart to EasyTouch and schedules MoveFish every 0.02 s;
 * OnDisable and OnDestroy undo both. A touch that picks this fish may lower a stored "Steps"
 * counter, plays a bounce and a short bubble burst, and may award a jewel or a coin through
 * EncryptedPlayerPrefs. Any touch within 2 units switches MoveFish into escape mode. In escape
 * mode the fish flees, bounces off the side limits, and slows back to patrol until its height
 * rejoins the sine bob. Side limits come from a chain of device-model and camera-aspect checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishBehaviour : MonoBehaviour
{

    /// <summary>
    /// Patrol speed in local units per second for MoveTowards; it also sets the swim animation rate
    /// as speed / 0.2, so 0.2 plays at 1x.
    /// </summary>
    public float speed;
    /// <summary>
    /// Centre line of the vertical bob and the y of every movement target.
    /// </summary>
    public float startHeight;
    /// <summary>
    /// Escape speed: set to 3 on a near touch, then eased back toward speed each tick.
    /// </summary>
    private float fastSpeed;
  

    /// <summary>
    /// Random phase between 1 and 50 added to Time.time, so fish bob out of step with each other.
    /// </summary>
    private float initialYPos;
    private bool escape;
    /// <summary>
    /// Unit direction away from the touch; its y is damped every tick and its x is negated at each
    /// side bounce.
    /// </summary>
    private Vector3 escapeVector;

    private Vector3 iPosition;
    /// <summary>
    /// Writing rateOverTime through this module changes the live particle system's emission.
    /// </summary>
    private ParticleSystem.EmissionModule emi;
    /// <summary>
    /// Held so a new tap can stop the pending shut-off and start a fresh one, restarting the 0.5 s
    /// window.
    /// </summary>
    private IEnumerator bubblesOff;
    /// <summary>
    /// Multiplier applied to escapeVector.y each tick: after 10 ticks about 0.35 of the start value
    /// remains.
    /// </summary>
    private float deaccelerationFactor = 0.9f;

    public Animator jewelCoinCount;
    [HideInInspector]
    public bool inTank;
    /// <summary>
    /// Camera used to project touches into world space at distance 10.
    /// </summary>
    public Camera bgCamera;

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        InvokeRepeating("MoveFish", 0f, 0.02f);
        // Example: speed 0.4 plays the swim animation at 2x.
        transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = speed / 0.2f;
        initialYPos = UnityEngine.Random.Range(1f,50f);
        emi = GetComponent<ParticleSystem>().emission;
        // The coroutine is created but not started, so the first StopCoroutine call in
        // On_TouchStart has an instance to work on.
        bubblesOff = BubbleParticlesOff();
    }
    IEnumerator BubbleParticlesOff()
    {
        yield return new WaitForSeconds(0.5f);
        emi.rateOverTime = 0;
    }
    void On_TouchStart(Gesture gesture)
    {
        // Tasks, sound, bubbles and rewards apply only when this fish is the picked object; the
        // escape check below runs for any touch.
        if(gesture.pickObject == this.gameObject)
        {
            // "Steps" is lowered only during task 1 or 2 and never goes below zero.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
            {
                if (EncryptedPlayerPrefs.GetInt("Steps")>0)
                {
                    EncryptedPlayerPrefs.SetInt("Steps", (EncryptedPlayerPrefs.GetInt("Steps"))-1);
                }
            }
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
            transform.GetChild(0).GetComponent<Animator>().SetTrigger("Boing");
			// Bubbles emit at rate 10, and the restarted coroutine sets the rate back to 0 after
			// 0.5 s.
			emi.rateOverTime = 10;
			StopCoroutine(bubblesOff);
			bubblesOff = BubbleParticlesOff();
			StartCoroutine(bubblesOff); 
            // The integer Range excludes 600: 0 gives a jewel (1 in 600), 1 to 119 gives a coin
            // (119 in 600, about 20%), and 120 to 599 gives nothing.
            int randomCoin = UnityEngine.Random.Range(0,600);
            if (randomCoin == 0)
            {
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(1, 0);
                GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter",true);
            }
            else if (randomCoin >= 1 && randomCoin < 120)
            {
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(1, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }
            
        }
        // Escape can start only while the circle collider is enabled, even for touches that missed
        // the fish.
        if (GetComponent<CircleCollider2D>().enabled)
        {
            // The touch is projected at distance 10 through bgCamera; for example, a point 1.5
            // units away starts an escape, while 2.5 does not.
            if (Vector3.Distance(gesture.GetTouchToWordlPoint(10,false,bgCamera), transform.position) < 2)
            {
                Vector3 touchPoint = gesture.GetTouchToWordlPoint(10,false,bgCamera);
                escape = true;
                // Points from the touch to the fish, so a touch left of the fish gives a positive
                // x and the fish flees right.
                escapeVector = Vector3.Normalize(transform.position - touchPoint);
                fastSpeed = 3;
                transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = fastSpeed / 0.2f;
                // The x scale sign is set to −sign(escapeVector.x); patrol targets −limit ×
                // sign(scale.x), so fleeing right leaves the fish facing toward +limit.
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * -Mathf.Sign(escapeVector.x), transform.localScale.y, 1);
            }
        }
    }
    void MoveFish()
    {
        // The y scale is kept unchanged through every horizontal flip below.
        float currentScaleY = transform.localScale.y;
        if (!escape)
        {
            Vector3 pos = transform.localPosition;
            // Branches are tested in order and the first match wins: "iPhone10" models skip this
            // branch to reach the 9 limit, and aspect exactly 1.4 takes the 7.72 branch before the
            // 6.82 one. If no branch matches, x stays put and only the bob runs.
            if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
            {
                // Patrol targets x = −limit × sign(scale.x). Example with limit 8.2: scale.x 1 and
                // x −8.15 is within 0.1, so scale flips to −1 and the target becomes +8.2 in the
                // same tick.
                if (!Approximately(transform.localPosition.x, (-8.2f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.2f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.2f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
            {
                if (!Approximately(transform.localPosition.x, (-8.2f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.2f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.2f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
            {
                if (!Approximately(transform.localPosition.x, (-8.82f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.82f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.82f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (Camera.main.aspect == 2f)
            {
                if (!Approximately(transform.localPosition.x, (-9.58f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-9.58f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-9.58f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
            {
                if (!Approximately(transform.localPosition.x, (-8.8f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.8f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-8.8f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
            {
                if (!Approximately(transform.localPosition.x, (-9f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-9f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-9f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
            {
                if (!Approximately(transform.localPosition.x, (-7.72f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-7.72f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-7.72f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
            {
                if (!Approximately(transform.localPosition.x, (-6.82f * Mathf.Sign(transform.localScale.x)), 0.1f))
                {
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-6.82f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    pos = Vector3.MoveTowards(transform.localPosition, new Vector3(-6.82f * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
                }
            }
            // The y from MoveTowards is discarded and replaced by a ±0.5 sine bob around
            // startHeight, about 6.28 s per cycle.
            pos.y = startHeight + (Mathf.Sin(Time.time + initialYPos) / 2);
            transform.localPosition = pos;
        }
        else
        {
            // The escape target lies 1.8 × escapeVector.x ahead in x and 40 × escapeVector.y off
            // the bob in y, so early ticks pull strongly up or down.
            Vector3 pos = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x + (escapeVector.x * 1.8f), (startHeight + (Mathf.Sin(Time.time + initialYPos) / 2) + escapeVector.y * 40), 0), fastSpeed * Time.deltaTime);
            // Lerp factor is fastSpeed × deltaTime. Example: with fastSpeed 3, speed 0.4 and a
            // 0.02 s delta, t = 0.06 and fastSpeed becomes 3 − 2.6 × 0.06 = 2.844.
            fastSpeed = Mathf.Lerp(fastSpeed, speed, fastSpeed * Time.deltaTime);
            transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = fastSpeed / 0.2f;
            escapeVector.y = escapeVector.y * deaccelerationFactor;
            transform.localPosition = pos;

            // Side bounce: past ±limit the fish is snapped to the limit, its facing flips, and its
            // x direction reverses. Branch order matches the patrol chain above.
            if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
            {
                if (transform.localPosition.x >= (8.2f))
                {
                    transform.localPosition = new Vector3(8.2f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-8.2f))
                {
                    transform.localPosition = new Vector3(-8.2f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
            {
                if (transform.localPosition.x >= (8.2f))
                {
                    transform.localPosition = new Vector3(8.2f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-8.2f))
                {
                    transform.localPosition = new Vector3(-8.2f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
            {
                if (transform.localPosition.x >= (8.82f))
                {
                    transform.localPosition = new Vector3(8.82f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-8.82f))
                {
                    transform.localPosition = new Vector3(-8.82f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if (Camera.main.aspect == 2)
            {
                if (transform.localPosition.x >= (9.58f))
                {
                    transform.localPosition = new Vector3(9.58f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-9.58f))
                {
                    transform.localPosition = new Vector3(-9.58f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if(Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
            {
                if (transform.localPosition.x >= (8.8f))
                {
                    transform.localPosition = new Vector3(8.8f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-8.8f))
                {
                    transform.localPosition = new Vector3(-8.8f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if(SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
            {
                if (transform.localPosition.x >= (9))
                {
                    transform.localPosition = new Vector3(9, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-9))
                {
                    transform.localPosition = new Vector3(-9, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f)) 
            {
                if (transform.localPosition.x >= (7.72f))
                {
                    transform.localPosition = new Vector3(7.72f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-7.72f))
                {
                    transform.localPosition = new Vector3(-7.72f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
            {

                if (transform.localPosition.x >= (6.82f))
                {
                    transform.localPosition = new Vector3(6.82f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
                else if (transform.localPosition.x <= (-6.82f))
                {
                    transform.localPosition = new Vector3(-6.82f, transform.localPosition.y, 0);
                    transform.localScale = new Vector3(transform.localScale.x * -1, currentScaleY, 1);
                    escapeVector.x = escapeVector.x * -1;
                }
            }
            // Escape ends once y is within 0.005 of the current bob height; the animation speed
            // returns to patrol, and fastSpeed is set again on the next near touch.
            if (Approximately(transform.localPosition.y, startHeight + (Mathf.Sin(Time.time + initialYPos) / 2), 0.005f))
            {
                transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = speed / 0.2f;
                escape = false;
            }

        }
    }
    /// <summary>
    /// Inclusive absolute-difference test: (8.15, 8.2, 0.1) gives 0.05 ≤ 0.1, which is true.
    /// </summary>
    public static bool Approximately(float a, float b, float threshold)
    {

        return ((a < b) ? (b - a) : (a - b)) <= threshold;
    }
    /// <summary>
    /// Removing the static event handler keeps a disabled fish from reacting to touches;
    /// CancelInvoke stops the MoveFish repeat, and OnEnable restores both.
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        CancelInvoke();
        StopAllCoroutines();
        
    }
    /// <summary>
    /// Repeats the OnDisable cleanup; removing a handler that is already gone leaves a C# event
    /// unchanged.
    /// </summary>
    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        CancelInvoke();
        StopAllCoroutines();
    }
}
