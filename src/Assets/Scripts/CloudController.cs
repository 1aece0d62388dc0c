/*
 * Staggers cloud or storm animations on enable and gives each ordinary cloud a random speed and
 * one of five vertical rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances, so two clouds in a row never take the same row. Starting at 5,
    /// outside rows 0 to 4, makes the first Remove do nothing.
    /// </summary>
    static int lastUsed = 5;
    public bool storm;
    public int cloudNumber;
    public List<int> cloudPos;

    private void OnEnable() 
    {
        if(!storm)
        {
            // Offsets the start in quarters of the clip, e.g. cloud 2 starts halfway.
            GetComponent<Animator>().Play("CloudMovement", 0, 0.25f * cloudNumber);
            ResetClouds();
        }
        else
        {
            if(cloudNumber == 1)
            {
                GetComponent<Animator>().Play("StormMovement", 0, 0.5f);
            }
            else
            {
                GetComponent<Animator>().Play("StormMovement", 0, 0f);
            }
            GetComponent<Animator>().speed = 0.3f;
        }
    }

    void ResetClouds()
    {
        if(!storm)
        {
            cloudPos = new List<int>
            {
                0, 1, 2, 3, 4
            };
            GetComponent<Animator>().speed = Random.Range(0.2f, 0.6f);
            cloudPos.Remove(lastUsed);
            lastUsed = cloudPos[Random.Range(0,cloudPos.Count)];
            transform.parent.localPosition = new Vector3(0,lastUsed,0);
        }
    }
}
