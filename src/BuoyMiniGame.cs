/*
 * Forwards each of its parameterless calls to the assigned MiniGame1 and clears the Animator's
 * Crash flag on enable; BuoyEnd deactivates the object, so the next activation starts with Crash
 * reset.
 */
using UnityEngine;

public class BuoyMiniGame : MonoBehaviour
{

    public MiniGame1 minigame1;

    private void OnEnable()
    {
        GetComponent<Animator>().SetBool("Crash", false);
    }


    void CatArrow()
    {
        minigame1.CatArrow();
    }

    void CatJump()
    {
        minigame1.CatJump();
    }

    void CatCrash()
    {
        minigame1.CatCrash();
    }

    void DissapearArrow()
    {
        minigame1.DissappearArrow();
    }

    void BuoyEnd()
    {
        gameObject.SetActive(false);
    }
    void JumpAnimation()
    {
        minigame1.JumpAnimation();
    }

}
