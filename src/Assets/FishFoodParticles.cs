/*
 * Lets the player feed cats by tapping empty screen once the tutorial stage is 9 and the rod has
 * been launched at least three times. Each first-finger touch that hits no object picks one cat at
 * random from those in phase 2 whose timer balloon is growing. It calls ForceASecond on that cat
 * and emits one food particle at the touch point. During tasks 5 to 7, each feed also counts down
 * "Steps" and updates the task button, marking the task complete at zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishFoodParticles : MonoBehaviour 
{
    public GameObject taskButton;
    public CatsButton[] cats;
    private List<int> catsOnPhase;

    void OnEnable()
    {
        // The handler is removed in both OnDisable and OnDestroy, so each enable adds one
        // subscription.
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void On_TouchStart(Gesture gesture)
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") >= 3)
        {
            if (gesture.fingerIndex == 0)
            {
                // Rebuilt on every touch; it holds indexes into cats, not the cats themselves.
                catsOnPhase = new List<int>();
                for (int i = 0; i < cats.Length; i++)
                {
                    if (cats[i].enabled && cats[i].phase == 2 && cats[i].timerBallon.GetComponent<Animator>().GetBool("Grow"))
                    {
                        catsOnPhase.Add(i);
                    }
                }
                // Only the first candidate's BoxCollider2D is checked, while the fed cat is drawn
                // from all candidates.
                if (gesture.pickObject == null && catsOnPhase.Count != 0 && cats[catsOnPhase[0]].GetComponent<BoxCollider2D>().enabled)
                {
                    transform.position = gesture.GetTouchToWordlPoint(10);
                    GetComponent<ParticleSystem>().Emit(1);
                    // The int overload of Random.Range excludes its upper bound, so three
                    // candidates give index 0, 1 or 2.
                    cats[catsOnPhase[Random.Range(0, catsOnPhase.Count)]].ForceASecond();

                    if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5 || EncryptedPlayerPrefs.GetInt("ActualTask") == 6 || EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
                    {
                        // Steps is only decremented while positive, so it stays at zero or above.
                        // The feed that takes it from 1 to 0 switches the button to its completed
                        // state.
                        if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
                        {
                            EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
                            if (EncryptedPlayerPrefs.GetInt("Steps") == 0)
                            {
                                taskButton.GetComponent<Animator>().SetBool("Task", true);
                                taskButton.GetComponent<Animator>().SetTrigger("Boing");
                                taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
                            }
                            else
                            {
                                taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission3-2");
                            }
                        }
                    }
                }
            }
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
