/*
 * Draws a two-point LineRenderer from this object to the bait each frame, and BreakLine pulls the
 * far end back toward this object until it arrives and the object deactivates.
 */
using UnityEngine;

public class LineBehaviour : MonoBehaviour {

    public Transform bait;
    Vector3 breakingPosition;

    void Start()
    {

    }

    void LateUpdate()
    {
        Vector3[] pos = new Vector3[2];
        pos[0] = this.transform.position;
        pos[1] = bait.transform.position;
        GetComponent<LineRenderer>().SetPositions(pos);
    }

	public void BreakLine () {
        // A zero vector marks the start of a break, taking the bait's current position as the
        // starting end.
        if (breakingPosition == Vector3.zero) {
            breakingPosition = bait.transform.position;
        }
        Vector3[] pos = new Vector3[2];
        pos[0] = this.transform.position;
        // The end moves at 80 units per second toward this object.
        breakingPosition = Vector3.MoveTowards (breakingPosition, this.transform.position, Time.deltaTime * 80);
        pos[1] = breakingPosition;
        GetComponent<LineRenderer> ().SetPositions (pos);
        if (breakingPosition == this.transform.position) {
            this.CancelInvoke();
            this.gameObject.SetActive(false);
            
        }
	}
}
