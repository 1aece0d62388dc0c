/*
 * Passes fish events up to the MiniGame1 on the parent object and moves the fishing line's bait
 * target between a point on the fish and a splash point. On enable it restores the first child's
 * sprite to full opacity and stops that child's Animator.
 */
using UnityEngine;
using System;

public class FishEvents : MonoBehaviour
{

    public LineBehaviour line;

    private void OnEnable()
    {
        var color = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
        // Color is a struct, so the alpha change only takes effect once the copy is written back
        // two lines below.
        color.a = 1f;
        transform.GetChild(0).GetComponent<Animator>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
    }


    void JumpStarted()
    {
        transform.parent.GetComponent<MiniGame1>().JumpStarted();
    }

    void DissapearArrow()
    {
        transform.parent.GetComponent<MiniGame1>().DissappearArrow();
     }

    void JumpEnded()
    {
        transform.parent.GetComponent<MiniGame1>().JumpEnded();
    }

    void LineToMouth()
    {
        
        // Scans the children of child 3's first child in order and takes the first whose name
        // contains Mouth or equals extraPart0; if none matches, bait keeps its previous target.
        for (int i = 0; i < transform.GetChild(3).GetChild(0).childCount; i++)
        {
            if (transform.GetChild(3).GetChild(0).GetChild(i).name.Contains("Mouth"))
            {
                line.bait = transform.GetChild(3).GetChild(0).GetChild(i);
                break;
            }
            else if (transform.GetChild(3).GetChild(0).GetChild(i).name == "extraPart0")
            {
                line.bait = transform.GetChild(3).GetChild(0).GetChild(i);
                break;
            }
        }
        
    }

    void LineToSplash()
    {
        line.bait = transform.GetChild(2);
        
    }

}
