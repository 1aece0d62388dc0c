/*
 * Runs a timed catnip power-up. StartEffect records the start time, sets effect to true and starts
 * two repeating invokes: one raises the pitch of the AudioSource on the main camera's first child,
 * and one checks once a second whether 11 seconds have passed. When they have, Lapse clears
 * effect, starts a pitch ramp back down and resets each active cat in catButtons before starting
 * that cat's DeactivateCatNip coroutine. Pausing the application does the same reset at once. All
 * invokes refer to methods by string name, so renaming those methods silently stops the timers.
 */
using UnityEngine;

public class CatnipEffect : MonoBehaviour 
{
	/// <summary>
	/// Holds the Time.time of the last StartEffect call; Lapse measures the 11-second run from it.
	/// </summary>
	[HideInInspector] public float durability;
	[HideInInspector] public bool effect;

    /// <summary>
    /// Lapse and OnApplicationPause read entries 0 to 2, so the array needs at least three
    /// elements.
    /// </summary>
    public CatsButton[] catButtons;
    private ParticleSystem.EmissionModule emi;

    void Start()
    {
        effect = false;
    }
    public void StartEffect()
    {
        durability = Time.time;
        effect = true;
        // Every 0.02 s the pitch rises by 0.028 until it reaches 1.7; starting from 1 that is 25
        // steps, about half a second.
        InvokeRepeating("MusicPitchUp", 0f, 0.02f);
        InvokeRepeating("Lapse", 0f, 1f);
    }
    void MusicPitchUp()
    {
        if (Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch < 1.7f)
        {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch += 0.028f;
        }
        else
        {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1.7f;
            CancelInvoke("MusicPitchUp");
        }
    }
    void MusicPitchDown()
    {
        if (Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch > 1)
        {
            // Starting from 1.7 this takes 15 steps of 0.02 s, about 0.3 s, before the pitch is
            // clamped to exactly 1.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch -= 0.0466666632f;
        }
        else
        {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1;
            CancelInvoke("MusicPitchDown");
        }
    }
    void Lapse()
    {
        if (Time.time - durability >= 11)
        {
            effect = false;
            InvokeRepeating("MusicPitchDown", 0f, 0.02f);
            for (int i = 0; i < 3; i ++)
            {
                if (catButtons[i].catPuppet.activeSelf)
                {
                    if (catButtons[i].phase == 2)
                    {
                        // Cancelling first leaves a single CountDown schedule on the cat button,
                        // which fires at once and then every second.
                        catButtons[i].CancelInvoke("CountDown");
                        catButtons[i].InvokeRepeating("CountDown", 0, 1);
                    }
                    catButtons[i].catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
                    // The emission module refers to the particle system itself, so setting
                    // rateOverTime through emi takes effect with no write-back.
                    emi = catButtons[i].catPuppet.transform.GetChild(catButtons[i].catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
                    emi.rateOverTime = 0;
                    catButtons[i].StartCoroutine(catButtons[i].DeactivateCatNip());
                }
            }
            // Stops the once-a-second check so the expiry work runs only once per StartEffect.
            CancelInvoke("Lapse");
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            effect = false;
            // The pitch jumps straight to 1 here instead of ramping down; the cats get the same
            // reset as in Lapse.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1;
            for (int i = 0; i < 3; i++)
            {
                if (catButtons[i].catPuppet.activeSelf)
                {
                    if (catButtons[i].phase == 2)
                    {
                        catButtons[i].CancelInvoke("CountDown");
                        catButtons[i].InvokeRepeating("CountDown", 0, 1);
                    }
                    catButtons[i].catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
                    emi = catButtons[i].catPuppet.transform.GetChild(catButtons[i].catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
                    emi.rateOverTime = 0;
                    catButtons[i].StartCoroutine(catButtons[i].DeactivateCatNip());
                }
            }
        }
    }
}
