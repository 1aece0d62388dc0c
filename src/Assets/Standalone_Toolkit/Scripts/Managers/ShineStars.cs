/*
 * On enable, each child's Shine animation gets a random start point and speed, so the children
 * twinkle out of step.
 */
using UnityEngine;

public class ShineStars : MonoBehaviour
{
	void OnEnable()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<Animator>().Play("Shine", 0, Random.Range(0f, 1f));
			transform.GetChild(i).GetComponent<Animator>().speed = Random.Range(0.1f, 1.1f);
		}
	}
}
