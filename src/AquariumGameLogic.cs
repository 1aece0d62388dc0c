/*
 * Runs the aquarium piranha mini-game. On enable it resets the score, hides every fish, and slides
 * the worm from above down to the origin. Once the worm arrives, the UI fades in and MiniGame
 * ticks once a second, spawning waves whose size and fish mix depend on the tick counter lapse.
 * Each spawn reuses the first inactive child of piranhasGameParent, places it on a screen edge and
 * dresses it through Choose. The fish raise the static score themselves, and EndGame, started when
 * a fish reaches the worm, freezes the remaining fish, pays coins and stores the best score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AquariumGameLogic : MonoBehaviour {
	/// <summary>
	/// Shared with FishGameAquarium, which adds to it when a fish is beaten; reset to 0 on each
	/// enable.
	/// </summary>
	public static int score;
	/// <summary>
	/// lapse counts MiniGame ticks, one per second; numberfish is the sorting-order offset for the
	/// next spawned fish and grows by 7 per PosDif call.
	/// </summary>
	int choose, lapse, numberfish;
	Vector3 finalPos;
	Vector3 startFishPosition, startFishScale;
	public GameObject worm, pauseButton, piranhasGameParent, endComponents;
	public HomeMiniGameAquarium homeButton;
	public EasyFontTextMesh scoreNumberText;
	public Animator coinJewelCount, scoreText, scoreNumber;
	/// <summary>
	/// Indexed by the fish type passed to Choose (0 normal, 1 little, 2 big, 3 golden), so each
	/// array needs at least four entries.
	/// </summary>
	public Sprite[] tails, flippers, bodies, eyesOpen, eyesClose, jaws;
	public Vector3[] tailsPos, flipRigPos, flipLefPos;
	public Vector3 eyesPos;
	public Vector3[] jawsPos;

	/// <summary>
	/// Runs on every enable, so a replay restarts from a clean state: the worm starts at (0,6,0)
	/// and all fish are reset and hidden before the worm moves.
	/// </summary>
	void OnEnable(){
		lapse = 0;
		score = 0;
		numberfish = 1;
		scoreNumberText.Text = score.ToString();

		finalPos = Vector3.zero;
		worm.transform.localPosition = new Vector3(0f, 6f, 0f);
		for(int i = 0; i < piranhasGameParent.transform.childCount; i++){
			piranhasGameParent.transform.GetChild(i).localPosition = Vector3.zero;
			piranhasGameParent.transform.GetChild(i).localScale = Vector3.one;
			piranhasGameParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Every 0.02 s after a 1 s delay; the waves only begin once the worm reaches finalPos.
		InvokeRepeating("MoveWorm", 1f, 0.02f);
	}

	#region MoveWorm
    /// <summary>
    /// Inclusive tolerance test: true when a lies in [b - range, b + range]. For b = 0 and range
    /// 0.1, 0.1 passes and 0.11 fails.
    /// </summary>
    bool Approximately(float a, float b, float range){
        if(a <= b + range && a >= b - range){
            return true;
        }

        return false;
    }

    /// <summary>
    /// Steps the worm toward finalPos by deltaTime * 3 per call. Once both x and y are within 0.1,
    /// it cancels its own repeating call and starts ActivateMiniGame, so this hand-off happens once
    /// per enable.
    /// </summary>
    void MoveWorm(){
        if (Approximately(worm.transform.localPosition.x, finalPos.x, 0.1f)){
            if (Approximately(worm.transform.localPosition.y, finalPos.y, 0.1f)){
                CancelInvoke("MoveWorm");
                StartCoroutine(ActivateMiniGame());
                
                return;
            }
        }
        worm.transform.localPosition = Vector3.MoveTowards(worm.transform.localPosition, finalPos, Time.deltaTime * 3);
    }
	#endregion

	/// <summary>
	/// Configures child fish as type, setting life and the flags FishGameAquarium uses for speed
	/// and scoring, then swapping the sprites and offsets of the rig under child 0/0. Type 0 gets
	/// life 2, 1 is little with life 1, 2 is big with life 3, and any other value is golden with
	/// life 2. Must run before the fish is activated, since its OnEnable does not reset lifeFish.
	/// </summary>
	void Choose(int fish, int type){
		if(type == 0){
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().lifeFish = 2;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().littleFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().bigFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().golden = false;
		}
		else if(type == 1){
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().lifeFish = 1;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().littleFish = true;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().bigFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().golden = false;
		}
		else if(type == 2){
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().lifeFish = 3;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().littleFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().bigFish = true;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().golden = false;
		}
		else{
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().lifeFish = 2;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().littleFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().bigFish = false;
			piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().golden = true;
		}

		// The fish keeps these to switch between open and closed eyes when hit.
		piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().eyesOpen = eyesOpen[type];
		piranhasGameParent.transform.GetChild(fish).GetComponent<FishGameAquarium>().eyesClosed = eyesClose[type];

		// Rig layout under child 0/0: 0 tail, 1 and 4 flippers, 2 body, 3 eyes, and 5 a jaw holder
		// whose first child carries the sprite.
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = tails[type];
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(0).localPosition = tailsPos[type];

		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sprite = flippers[type];
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(1).localPosition = flipRigPos[type];

		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sprite = bodies[type];

		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sprite = eyesOpen[type];
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(3).localPosition = eyesPos;

		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(4).GetComponent<SpriteRenderer>().sprite = flippers[type];
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(4).localPosition = flipLefPos[type];

		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(5).GetChild(0).GetComponent<SpriteRenderer>().sprite = jaws[type];
		piranhasGameParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetChild(5).localPosition = jawsPos[type];
	}

	/// <summary>
	/// Spawns at most one fish by picking a random edge and activating the first inactive pooled
	/// child there. If every child is active, nothing spawns but numberfish still grows.
	/// </summary>
	void PosDif(){
		// Integer Random.Range excludes the max, so choose is 0..3 and the y ranges below give
		// -6..3.
		choose = Random.Range(0, 4);
		switch(choose){
			case 0:
				// Cases 0 and 1 enter from the left or lower left with normal scale; cases 2 and 3
				// come from the right with x scale -1 to mirror the sprite.
				startFishScale = Vector3.one;
				startFishPosition = new Vector3(-15, Random.Range(-6, 4), 0);
				break;
			case 1:
				startFishScale = Vector3.one;
				startFishPosition = new Vector3(Random.Range(-12, -5), -7, 0);
				break;
			case 2:
				startFishScale = new Vector3(-1f, 1f, 1f);
				startFishPosition = new Vector3(Random.Range(12, 5), -7, 0);
				break;
			case 3:
				startFishScale = new Vector3(-1f, 1f, 1f);
				startFishPosition = new Vector3(15, Random.Range(-6, 4), 0);
				break;
		}
		
		for(int piranhas = 0; piranhas < piranhasGameParent.transform.childCount; piranhas++){
			if(!piranhasGameParent.transform.GetChild(piranhas).gameObject.activeSelf){
				
				// Position is set before SetActive(true) so FishGameAquarium.OnEnable records it
				// as the retreat point.
				piranhasGameParent.transform.GetChild(piranhas).localPosition = startFishPosition;
				piranhasGameParent.transform.GetChild(piranhas).localScale = startFishScale;
				// LookAt aims the fish at the origin, where the worm ends up; its x Euler angle is
				// then reused as a z-only tilt, negated for cases 0 and 1.
				piranhasGameParent.transform.GetChild(piranhas).LookAt(Vector3.zero);
				
				if(choose == 2 || choose == 3){
					piranhasGameParent.transform.GetChild(piranhas).localEulerAngles = new Vector3(0f, 0f, piranhasGameParent.transform.GetChild(piranhas).localEulerAngles.x);
				}
				else{
					piranhasGameParent.transform.GetChild(piranhas).localEulerAngles = new Vector3(0f, 0f, piranhasGameParent.transform.GetChild(piranhas).localEulerAngles.x * -1f);
				}

				// Mix by tick: ticks 0-10 give only normal and golden fish, later bands add little
				// and big fish, and golden stays at 1 in 100 throughout. Only even ticks up to 66
				// (and every tick after) reach here from MiniGame, so gaps such as 11 or 23 never
				// matter. E.g. at lapse 12, a roll of 1 is golden, 2-59 normal, 60-100 little.
				if(lapse <= 10){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else{
						Choose(piranhas, 0);
					}
				}//1% golden, 99% normal
				else if(lapse >= 12 && lapse <= 22){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 59){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 1);
					}
				}//1% golden, 58% normal, 41% little
				else if(lapse >= 24 && lapse <= 34){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 59){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 58% normal, 41% big
				else if(lapse == 36 || lapse == 38){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 49){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 1);
					}
				}//1% golden, 48% normal, 51% little
				else if(lapse == 40 || lapse == 42){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 49){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 48% normal, 51% big
				else if(lapse == 44 || lapse == 46){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 59){
						Choose(piranhas, 1);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 58% little, 41% big
				else if(lapse == 48 || lapse == 50){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 29){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 1);
					}
				}//1% golden, 28% normal, 71% little
				else if(lapse == 52 || lapse == 54){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 21){
						Choose(piranhas, 1);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 20% little, 79% big
				else if(lapse == 56 || lapse == 58){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else{
						Choose(piranhas, 1);
					}
				}//1% golden, 99% little
				else if(lapse == 60 || lapse == 62){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 39){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 1);
					}
				}//1% golden, 38% normal, 61% little
				else if(lapse == 64 || lapse == 66){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 39){
						Choose(piranhas, 0);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 38% normal, 61% big
				else if(lapse > 66){
					int possibilities = Random.Range(1, 101);
					if(possibilities == 1){
						Choose(piranhas, 3);
					}
					else if(possibilities > 1 && possibilities <= 39){
						Choose(piranhas, 0);
					}
					else if(possibilities > 39 && possibilities <= 79){
						Choose(piranhas, 1);
					}
					else{
						Choose(piranhas, 2);
					}
				}//1% golden, 38% normal, 40% little, 21% big

				// Activation runs FishGameAquarium.OnEnable, which starts the fish swimming toward
				// the origin.
				piranhasGameParent.transform.GetChild(piranhas).gameObject.SetActive(true);
				// Adds numberfish (1, 8, 15, ...) to every renderer's current order so newer fish
				// draw above older ones while each fish's parts keep their relative order.
				foreach (SpriteRenderer sR in piranhasGameParent.transform.GetChild(piranhas).GetComponentsInChildren<SpriteRenderer>()){
					sR.sortingOrder += numberfish;
				}
				
				// One fish per call; callers loop to build bigger waves.
				break;
			}
		}

		numberfish += 7;
	}

	/// <summary>
	/// Fades in the score label, then the number and pause button, and enables the pause collider
	/// 0.5 s after starting, before the first wave.
	/// </summary>
	IEnumerator ActivateMiniGame(){
		scoreText.SetBool("Fade", true);
		yield return new WaitForSeconds(0.3f);
		scoreNumber.SetBool("Fade", true);
		pauseButton.GetComponent<Animator>().SetBool("Fade", true);
		yield return new WaitForSeconds(0.2f);
		pauseButton.GetComponent<CircleCollider2D>().enabled = true;
		// First tick immediately, then each second until EndGame's CancelInvoke.
		InvokeRepeating("MiniGame", 0f, 1f);
	}

	/// <summary>
	/// One tick: the wave size chosen by lapse ranges from 1 to 5 fish, then lapse is incremented,
	/// so odd ticks up to 66 spawn nothing and every tick after 66 spawns 4. E.g. lapse 8 spawns 3
	/// fish and lapse 9 none.
	/// </summary>
	void MiniGame(){
		if(lapse == 0 || lapse == 2){
			PosDif();
		}		
		else if(lapse == 4 || lapse == 6 || lapse == 12 || lapse == 14 || lapse == 24 || lapse == 26){
			for(int i = 0; i < 2; i++){
				PosDif();
			}
		}
		else if(lapse == 8 || lapse == 10 || lapse == 16 || lapse == 18 || lapse == 20 || lapse == 22 || lapse == 28 || lapse == 30 || lapse == 36 || lapse == 38){
			for(int i = 0; i < 3; i++){
				PosDif();
			}
		}
		else if(lapse == 32 || lapse == 34 || lapse == 40 || lapse == 42 || lapse == 44 || lapse == 46 || lapse == 48 || lapse == 50){
			for(int i = 0; i < 4; i++){
				PosDif();
			}
		}
		else if(lapse == 52 || lapse == 54 || lapse == 56 || lapse == 58 || lapse == 60 || lapse == 62 || lapse == 64 || lapse == 66){
			for(int i = 0; i < 5; i++){
				PosDif();
			}
		}
		else if(lapse > 66){
			for(int i = 0; i < 4; i++){
				PosDif();
			}
		}

		lapse++;
	}

	/// <summary>
	/// Started by a fish touching the worm. Stops all repeating calls on this object, hides the
	/// HUD, freezes the remaining fish, then shows the end panel and pays out.
	/// </summary>
	public IEnumerator EndGame(){
		// Stops MiniGame, so no more waves spawn.
		CancelInvoke();
		homeButton.GetComponent<CircleCollider2D>().enabled = false;
		homeButton.GetComponent<Animator>().SetBool("Fade", false);
		transform.GetChild(4).GetComponent<Animator>().SetBool("Fade", false);
		transform.GetChild(5).GetComponent<Animator>().SetBool("Fade", false);
		transform.GetChild(1).gameObject.SetActive(false);

		endComponents.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = score.ToString();
		for(int piranhas = 0; piranhas < piranhasGameParent.transform.childCount; piranhas++){
			if(piranhasGameParent.transform.GetChild(piranhas).gameObject.activeSelf){
				// Marking active fish touched makes them swim back to their spawn point and
				// deactivate; the mirrored x scale turns them around and the disabled colliders
				// block further hits.
				piranhasGameParent.transform.GetChild(piranhas).GetComponent<FishGameAquarium>().touched = true;
				piranhasGameParent.transform.GetChild(piranhas).GetComponent<CircleCollider2D>().enabled = false;
				piranhasGameParent.transform.GetChild(piranhas).localScale = 
					new Vector3(piranhasGameParent.transform.GetChild(piranhas).localScale.x * -1,
								piranhasGameParent.transform.GetChild(piranhas).localScale.y,
								piranhasGameParent.transform.GetChild(piranhas).localScale.z);
			}
		}

		endComponents.gameObject.SetActive(true);
		endComponents.transform.GetChild(6).GetComponent<Animator>().SetBool("Fade", true);
		
		yield return new WaitForSeconds(0.3f);
		
		// Integer division: a score of 27 pays 2 coins, and 9 pays none and skips the coin
		// effects.
		int coins = score / 10;
		if(coins >= 1){
			CoinParticle.particlePosition = transform.position;
			coinJewelCount.SetBool("Enter", true);
			CoinParticle.CallNonStaticEmission(coins, 1);
			GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
		}

		// Compared before the write below, so the record badge shows only when the old best is
		// beaten; an equal score shows nothing.
		if(score > EncryptedPlayerPrefs.GetInt("MaxScore1")){
			endComponents.transform.GetChild(3).GetComponent<Animator>().SetBool("Fade", true);
		}

		if(score > EncryptedPlayerPrefs.GetInt("MaxScore1")){
			EncryptedPlayerPrefs.SetInt("MaxScore1", score);
		}

		endComponents.transform.GetChild(4).GetComponent<Animator>().SetBool("Fade", true);
		endComponents.transform.GetChild(5).GetComponent<Animator>().SetBool("Fade", true);

		yield return new WaitForSeconds(0.1f);
		
		// The three end-panel buttons grow in 0.1 s steps and accept clicks only after all three
		// have started growing.
		endComponents.transform.GetChild(0).GetComponent<Animator>().SetBool("Grow", true);
		
		yield return new WaitForSeconds(0.1f);
		
		endComponents.transform.GetChild(1).GetComponent<Animator>().SetBool("Grow", true);
		
		yield return new WaitForSeconds(0.1f);

		endComponents.transform.GetChild(2).GetComponent<Animator>().SetBool("Grow", true);

		yield return new WaitForSeconds(0.1f);


		endComponents.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
		endComponents.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
		endComponents.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
	}
}
