/*
 * Makes a touchable catnip pickup. OnEnable takes the emission and shape modules of the particle
 * system on child 2, sets emission to 5 per second over a random arc and subscribes to EasyTouch
 * touch starts. It enables its own box collider only while the settings button's collider is
 * enabled. A first-finger touch on this object plays a sound, sets the Animator's Touch bool,
 * disables the collider and calls ActivateCatnip on every cat whose puppet is active.
 */
using System.Collections;
using UnityEngine;

public class CatnipButton : MonoBehaviour 
{
	public CircleCollider2D settingsButton;
	public	CatsButton[] catButtons;
	private ParticleSystem.EmissionModule emi;
	private ParticleSystem.ShapeModule shape;

    private void OnEnable()
    {
		emi = transform.GetChild(2).GetComponent<ParticleSystem>().emission;
		shape = transform.GetChild(2).GetComponent<ParticleSystem>().shape;
		emi.rateOverTime = 5;
        shape.arcMode = ParticleSystemShapeMultiModeValue.Random;
		EasyTouch.On_TouchStart += On_TouchStart;
		if (settingsButton.enabled)
		{
			GetComponent<BoxCollider2D>().enabled = true;
		}
		
	}
    void LeaveCatnip()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		emi.rateOverTime = 0;
	}

	IEnumerator Finish()
		{
			// Waits for every emitted particle to die before hiding the parent, so a burst is not
			// cut off.
			yield return new WaitUntil(() => transform.GetChild(2).GetComponent<ParticleSystem>().particleCount == 0);
            transform.parent.gameObject.SetActive(false);
		}
	void EmitParticles()
	{
		emi.rateOverTime = 0;
		// BurstSpread lays the 10 emitted particles evenly around the shape's arc instead of at
		// random positions.
		shape.arcMode = ParticleSystemShapeMultiModeValue.BurstSpread;
		transform.GetChild(2).GetComponent<ParticleSystem>().Emit(10);
	}

	void ActivatePowerUp()
	{
		for (int i = 0; i < catButtons.Length; i++)
		{
			if (catButtons[i].catPuppet.gameObject.activeSelf)
			{
				catButtons[i].ActivateCatnip();
			}
		}
	}

	void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject)
		{
		    if (gesture.fingerIndex == 0)
		    {
	            GetComponent<AudioFromAnim>().PlayAudioSFX(0, .3f);
                // Stopping coroutines cancels a pending Finish, so the parent is not hidden in the
                // middle of a new touch.
                StopAllCoroutines();
                GetComponent<Animator>().SetBool("Touch", true);
		        GetComponent<BoxCollider2D>().enabled = false;
				ActivatePowerUp();
			}
		}
    }

	void OnDisable()
	{
		// Removing the handler here matches the subscription in OnEnable, so re-enabling the
		// object does not register it twice.
		EasyTouch.On_TouchStart-= On_TouchStart;
	}

	void OnDestroy()
	{
		EasyTouch.On_TouchStart-= On_TouchStart;
	}
}
