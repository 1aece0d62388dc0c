/*
 * Drives the four tab buttons of a gear editor (cat, rod, line, bait) that switch which component
 * group is shown and show whether each slot's gear is equipped. The static actualGearType is
 * shared by all instances and holds the tab currently shown; enabling any instance resets it to
 * the cat tab. OnEnable also reads the saved selection keys for gearCat, marks the tab ready or
 * unequipped and copies the matching sprites, gradient and visibility onto the puppet's child
 * hierarchy. A release makes its tab current, swaps the visible group, and during tutorial steps
 * rescales the sibling tabs and advances the tutorial.
 */
using UnityEngine;

public class GearOption : MonoBehaviour {
	private Vector3 originalSize;
	public int gearCat;
	public int gearType;
	/// <summary>
	/// Static, so one value is seen by every GearOption in the scene; ActivateComponents and the
	/// title text read it rather than each instance's own gearType.
	/// </summary>
	static int actualGearType;
	public TutorialButton tutorialButton;
	public GameObject catComponents;
	public GameObject rodComponents;
	public GameObject linesComponents;
	public GameObject baitsComponets;
	public GameObject puppetParent;
	public SpriteRenderer readyMark;
	public EasyFontTextMesh	titleSegment;
    public Sprite[] rodSprites;
    public Sprite[] reelSprites;
    public Gradient[] lineColors;
    public Sprite[] buoySprites;
    public Sprite[] wormBait;
    public Sprite normal;
    public Sprite unequipped;

	/// <summary>
	/// Each instance that is enabled forces the cat tab as current, so reopening the editor always
	/// starts on cats.
	/// </summary>
	private void OnEnable(){
		actualGearType = 1;
		ActivateComponents ();
		titleSegment.Text = LocalizationText.GetText("TitleDescription"+actualGearType);
		if (gearType == 1) {
			// The cat tab shows itself enlarged and disables its collider because it starts as the
			// current tab; the other tabs are scaled through their parent instead.
			transform.localScale = new Vector3 (1.32f, 1.32f, 1);
			GetComponent<BoxCollider2D> ().enabled = false;
		} else if (gearType == 2) {
            transform.parent.localScale = new Vector3(1.1f, 1.1f, 1);
            GetComponent<BoxCollider2D>().enabled = true;
            // A saved rod number of 0 means no rod is equipped; stored numbers are 1-based, so rod
            // 2 uses rodSprites[1] and reelSprites[1].
            if (EncryptedPlayerPrefs.GetInt ("SlotSelectedRod" + gearCat) != 0) {
				readyMark.enabled = true;

				if (puppetParent.transform.childCount != 0) {
					// The fixed GetChild paths assume the puppet prefab's layout: the rod sprite
					// sits four levels down, with the reel as its first child and the line as its
					// second.
					puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer> ().sprite = rodSprites[EncryptedPlayerPrefs.GetInt ("SlotSelectedRod" + gearCat)-1];
					puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = reelSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat)-1];
					// The line object and the sprite at path 9/3 are shown only when a line is
					// also equipped, so a rod alone appears without a line.
					if (EncryptedPlayerPrefs.GetInt ("SlotSelectedLine" + gearCat) != 0) {
						puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
						puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					} else {
						puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
						puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = false;

					}
				}	
				transform.GetComponent<Animator> ().SetBool ("Toing", false);
                GetComponent<SpriteRenderer>().sprite = normal;
            } else {
				readyMark.enabled = false;
				// The Toing flag stays true while the slot lacks this gear, and the unequipped
				// sprite replaces the normal one.
				transform.GetComponent<Animator> ().SetBool ("Toing", true);
                GetComponent<SpriteRenderer>().sprite = unequipped;
			}
		} else if (gearType == 3) {
            transform.parent.localScale = new Vector3(1.1f, 1.1f, 1);
            GetComponent<BoxCollider2D>().enabled = true;
            // Unlike the rod check, the line tab is marked ready only when a puppet is present,
            // because both assignments below read the puppet unguarded.
            if (EncryptedPlayerPrefs.GetInt ("SlotSelectedLine" + gearCat) != 0 && puppetParent.transform.childCount != 0) {
				readyMark.enabled = true;
				puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer> ().colorGradient = lineColors[EncryptedPlayerPrefs.GetInt ("SlotSelectedLine" + gearCat)-1];
				puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = buoySprites[EncryptedPlayerPrefs.GetInt ("SlotSelectedLine" + gearCat)-1];
				transform.GetComponent<Animator> ().SetBool ("Toing", false);
                GetComponent<SpriteRenderer>().sprite = normal;
            } else {
				readyMark.enabled = false;
				transform.GetComponent<Animator> ().SetBool ("Toing", true);
                GetComponent<SpriteRenderer>().sprite = unequipped;
            }
		} else if (gearType == 4) {
            transform.parent.localScale = new Vector3(1.1f, 1.1f, 1);
            GetComponent<BoxCollider2D>().enabled = true;
            // Bait uses -1 for none and stores a 0-based index, so bait 0 maps straight to
            // wormBait[0].
            if (EncryptedPlayerPrefs.GetInt ("SelectedBait" + gearCat) != -1) {
				readyMark.enabled = true;

				if (puppetParent.transform.childCount != 0) {
					puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer> ().sprite = wormBait[EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat)];
				}

				transform.GetComponent<Animator> ().SetBool ("Toing", false);
                GetComponent<SpriteRenderer>().sprite = normal;
            } else {
				readyMark.enabled = false;
				transform.GetComponent<Animator> ().SetBool ("Toing", true);
                GetComponent<SpriteRenderer>().sprite = unequipped;
            }
		}
	}

	/// <summary>
	/// Start runs after the first OnEnable, so the stored size is the one OnEnable just set: 1.32
	/// for the cat tab and 1.1 for the parent of the others.
	/// </summary>
	void Start () {
        if (gearType == 1) {
            originalSize = transform.localScale;
        }else {
            originalSize = transform.parent.localScale;
        }
    }

	/// <summary>
	/// Shows exactly one of the four groups for the current tab and replays its entry animations;
	/// the cat group uses Poing on every Animator beneath it, and the others use Boing on each
	/// direct child.
	/// </summary>
	void ActivateComponents(){
		if(actualGearType == 1){
			catComponents.gameObject.SetActive (true);
			rodComponents.gameObject.SetActive (false);
			linesComponents.gameObject.SetActive (false);
			baitsComponets.gameObject.SetActive (false);
			Animator[] poings = catComponents.GetComponentsInChildren<Animator>();

			foreach (Animator ani in poings) {
				ani.SetTrigger ("Poing");
			}
		}else if (actualGearType == 2) {
			catComponents.gameObject.SetActive (false);
			rodComponents.gameObject.SetActive (true);
			linesComponents.gameObject.SetActive (false);
			baitsComponets.gameObject.SetActive (false);
				
			// Each direct child of the rod, line and bait groups must carry an Animator, since the
			// GetComponent result is used without a check.
			for(int i = 0; i < rodComponents.transform.childCount; i++){
				rodComponents.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
			}
			
		}if(actualGearType == 3){
			catComponents.gameObject.SetActive (false);
			rodComponents.gameObject.SetActive (false);
			linesComponents.gameObject.SetActive (true);
			baitsComponets.gameObject.SetActive (false);

			for(int i = 0; i < linesComponents.transform.childCount; i++){
				linesComponents.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
			}

		}if(actualGearType == 4){
			catComponents.gameObject.SetActive (false);
			rodComponents.gameObject.SetActive (false);
			linesComponents.gameObject.SetActive (false);
			baitsComponets.gameObject.SetActive (true);

			for(int i = 0;i < baitsComponets.transform.childCount; i++){
				baitsComponets.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
			}
		}
	}

	private void OnMouseDown () {
        if (gearType == 1) {
            // The press shrinks by 20% whatever the size was, and OnMouseUp restores the stored
            // size rather than dividing.
            transform.localScale *= 0.8f;
        }else {
            transform.parent.localScale *= 0.8f;
        }
	}

	private void OnMouseUp () {
		
		// Set before anything else so the title text and ActivateComponents below use the tab just
		// released.
		actualGearType = gearType;
		if (gearType == 1) {
			transform.localScale = originalSize;
		} else {
			transform.parent.localScale = originalSize;
		}
		// The current tab's collider is turned off so it can't be selected again; the other tabs'
		// colliders are re-enabled here only in the tutorial step 9 branch.
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		titleSegment.GetComponent<Animator> ().SetTrigger ("Boing");
		titleSegment.Text = LocalizationText.GetText("TitleDescription"+actualGearType);
		ActivateComponents ();

        // With no tutorial key yet, the first tutorial step is running: the tab is highlighted,
        // its two guide children are hidden and the tutorial moves to its next node.
        if (!EncryptedPlayerPrefs.HasKey("Tutorial")) {
            
            // Children 1 to 4 of the grandparent are the four tabs, and child 0 is skipped; the
            // current tab gets 1.32 and the rest 1.1, so choosing rods gives child 2 1.32 and
            // children 1, 3 and 4 1.1.
            for (int i = 1; i < 5; i++) {
                if (i == 1) {
                    if (i == actualGearType) {
                        transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                    }else {
                        transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                    }
                }else {
                    if (i == actualGearType) {
                        transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                    }else {
                        transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                    }
                }
            }

            transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);


			tutorialButton.StartCoroutine (tutorialButton.NextNode ());


		} else {

			// Steps 1 and 4 repeat the same highlight, hide and advance sequence, each at a
			// different point in the tutorial.
			if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 1) {

                for (int i = 1; i < 5; i++) {
                    if (i == 1) {
                        if (i == actualGearType) {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                        }else {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                        }
                    }else {
                        if (i == actualGearType) {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                        }else {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                        }
                    }
                }

                transform.GetChild(0).gameObject.SetActive(false);
				transform.GetChild(1).gameObject.SetActive(false);

				tutorialButton.StartCoroutine (tutorialButton.NextNode ());
			}

            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4) {

                for (int i = 1; i < 5; i++) {
                    if (i == 1) {
                        if (i == actualGearType) {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                        }else {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                        }
                    }else {
                        if (i == actualGearType) {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.32f, 1.32f, 1);
                        }else {
                            transform.parent.parent.GetChild(i).localScale = new Vector3(1.1f, 1.1f, 1);
                        }
                    }
                }

                transform.GetChild(0).gameObject.SetActive(false);
				transform.GetChild(1).gameObject.SetActive(false);

				tutorialButton.StartCoroutine (tutorialButton.NextNode ());
			} else if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
				for (int i = 1; i < 5; i++) {
					// The cat tab sits directly in the tab container, so it reaches its siblings
					// through its parent; the other tabs sit under a wrapper, so they go through
					// the grandparent and enable the collider on the wrapper's child 0.
					if (gearType == 1) {
						if (i == 1) {
							if (i == actualGearType) {
								transform.parent.GetChild (i).localScale = new Vector3 (1.32f, 1.32f, 1);
							} else {
								transform.parent.GetChild (i).localScale = new Vector3 (1.1f, 1.1f, 1);
								transform.parent.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
							}
						} else {
							if (i == actualGearType) {
								transform.parent.parent.GetChild (i).localScale = new Vector3 (1.32f, 1.32f, 1);
							} else {
								transform.parent.GetChild (i).localScale = new Vector3 (1.1f, 1.1f, 1);
								transform.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
							}
						}
					} else {
						if (i == 1) {
							if (i == actualGearType) {
								transform.parent.parent.GetChild (i).localScale = new Vector3 (1.32f, 1.32f, 1);
							} else {
								transform.parent.parent.GetChild (i).localScale = new Vector3 (1.1f, 1.1f, 1);
								transform.parent.parent.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
							}
						} else {
							if (i == actualGearType) {
								transform.parent.parent.GetChild (i).localScale = new Vector3 (1.32f, 1.32f, 1);
							} else {
								transform.parent.parent.GetChild (i).localScale = new Vector3 (1.1f, 1.1f, 1);
								transform.parent.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
							}
						}
					}
				}
			}
		}
	}
}
