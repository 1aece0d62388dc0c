using UnityEngine;

// On every pop-up banner, beside its Animator: execute tells that the banner is open and grown
// (its Animator bool "Grow" is true), so the Cancel scripts close it on the back key.
public class Execute : MonoBehaviour
{
    public bool execute;

    private Animator animator;

    // Refreshed after every Update of the frame: in their Update, all readers see the state the
    // banner had at the end of the previous frame, whatever order the scripts run in. So a banner
    // that the back key starts closing in this frame still counts as open for the other readers of
    // this frame (its parent banner, the aquarium's home button), and one Escape closes one banner.
    private void LateUpdate()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        execute = animator.GetBool("Grow");
    }

    // A banner whose object is switched off is not shown.
    private void OnDisable()
    {
        execute = false;
    }
}
