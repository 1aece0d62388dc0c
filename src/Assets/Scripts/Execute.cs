using UnityEngine;

// On every pop-up banner, beside its Animator: execute tells that the banner is open and grown (its
// Animator bool "Grow"), so the Cancel scripts close it on the back key. It is read after all the
// frame's Updates, so one back key closes one banner.
public class Execute : MonoBehaviour
{
    public bool execute;

    private void LateUpdate()
    {
        execute = GetComponent<Animator>().GetBool("Grow");
    }

    private void OnDisable()
    {
        execute = false;
    }
}
