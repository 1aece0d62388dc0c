/*
 * Drives one pooled piranha. On enable it records its spawn position, subscribes to EasyTouch and
 * swims toward the origin every 0.02 s at a speed chosen by its type flags. Taps lower lifeFish
 * and show a blink with bubbles; at zero the fish scores, turns, retreats to its spawn point and
 * deactivates itself. Touching the object named Worm starts the game's EndGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishGameAquarium : MonoBehaviour {
	public bool touched, littleFish, bigFish, golden;
	public int lifeFish;
	public float speed, lowSpeed, fastSpeed, awaySpeed;
	public Vector3 startPosition;
	Vector3 finalPos = Vector3.zero;
	ParticleSystem.EmissionModule emi;
	IEnumerator bubblesOff;
	public Sprite eyesOpen, eyesClosed;
	public Animator coinJewelCount;
	public AquariumGameLogic gameLogic;

	void OnEnable () {
		touched = false;
		EasyTouch.On_TouchStart += On_TouchStart;

		// PosDif sets the position before activation, so this is the spawn point the fish retreats
		// to.
		startPosition = transform.localPosition;
		emi = GetComponent<ParticleSystem>().emission;
		bubblesOff = BubbleParticlesOff();
		
		GetComponent<CircleCollider2D>().enabled = true;

		// Clears any call left from the previous use of this pooled object before MoveFish starts.
		CancelInvoke();

		InvokeRepeating("MoveFish", 0f, 0.02f);
	}
	
	/// <summary>
	/// Restores open eyes after 0.12 s and stops bubbles 0.48 s later; it is replaced and restarted
	/// on each hit, so rapid taps extend the effect.
	/// </summary>
	IEnumerator BubbleParticlesOff(){
		yield return new WaitForSeconds(0.12f);
		transform.GetChild(0).GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sprite = eyesOpen;
		yield return new WaitForSeconds(0.48f);
		emi.rateOverTime = 0f;
	}

	bool Approximately(float a, float b, float range){
        if(a <= b + range && a >= b - range){
            return true;
        }

        return false;
    }

	void MoveFish(){
		if(!touched){
			if(littleFish){
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, finalPos, fastSpeed * Time.deltaTime);
			}
			else if(bigFish){
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, finalPos, lowSpeed * Time.deltaTime);
			}
			else{
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, finalPos, speed * Time.deltaTime);
			}
		}
		else{
			if (Approximately(transform.localPosition.x, startPosition.x, 0.1f)){
				if (Approximately(transform.localPosition.y, startPosition.y, 0.1f)){
					CancelInvoke();
					transform.gameObject.SetActive(false);
					return;
				}
			}
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, startPosition, awaySpeed * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.name == "Worm"){
			// Started on gameLogic so the end sequence keeps running after this fish deactivates.
			gameLogic.StartCoroutine(gameLogic.EndGame());
		}
	}

	void On_TouchStart(Gesture gesture) {
		if(gesture.pickObject == gameObject){
			// Worked example: a big fish (life 3) needs three taps, and the third one scores 2.
			lifeFish--;
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.2f);
			transform.GetChild(0).GetComponent<Animator>().SetTrigger("Boing");
			emi.rateOverTime = 10f;
			transform.GetChild(0).GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sprite = eyesClosed;
			StopCoroutine(bubblesOff);
			bubblesOff = BubbleParticlesOff();
			StartCoroutine(bubblesOff);
			// Golden fish score 1 like normal ones, plus one coin.
			if(lifeFish <= 0){
				touched = true;
				if(littleFish || bigFish){
					AquariumGameLogic.score += 2;
				}
				else{
					AquariumGameLogic.score++;

				}
				if(golden){
					CoinParticle.particlePosition = transform.position;
					coinJewelCount.SetBool("Enter", true);
					CoinParticle.CallNonStaticEmission(1, 1);
					GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
					EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1);
				}

				GetComponent<CircleCollider2D>().enabled = false;
				transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
				// The score display is expected at child 5 of the fish's grandparent.
				transform.parent.parent.GetChild(5).GetComponent<EasyFontTextMesh>().Text = AquariumGameLogic.score.ToString();
			}
		}
	}

	void OnDisable(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void OnDestroy(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
}
