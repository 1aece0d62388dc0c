/*
 * Steps through nine localized tips, with one instance on each arrow. With leftRight false a click
 * steps back, and with true it steps forward; both wrap between 1 and 9. Each release retriggers
 * the three Boing animations and then rewrites the tip text and its "n/9" counter.
 */
using UnityEngine;

public class ArrowsTips : MonoBehaviour
{
    private Vector3 originalSize;
    public bool leftRight;
    public Animator tipsBoing, descriptionBoing, countBoing;
    public EasyFontTextMesh tipsText, actualTips;
    /// <summary>
    /// Static, so both arrow instances share one position. For example, a forward click at 9 gives
    /// 10, which wraps to 1, and a back click at 1 gives 0, which wraps to 9.
    /// </summary>
    private static int tipsNumber;

    void OnEnable()
    {
        // Each enable resets the position to tip 1, but only the instance with leftRight false
        // writes the first tip's text and counter.
        tipsNumber = 1;

        if (!leftRight)
        {
            tipsText.Text = LocalizationText.GetText("Tip1");
            actualTips.Text = "1/9";
        }
    }

    // Use this for initialization
    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.8f;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;

        tipsBoing.SetTrigger("Boing");
        descriptionBoing.SetTrigger("Boing");
        countBoing.SetTrigger("Boing");

        if (!leftRight)
        {
            tipsNumber--;
            if (tipsNumber == 0)
            {
                tipsNumber = 9;
            }
        }
        else
        {
            tipsNumber++;
            if (tipsNumber == 10)
            {
                tipsNumber = 1;
            }
        }

        tipsText.Text = LocalizationText.GetText("Tip" + tipsNumber);
        actualTips.Text = tipsNumber + "/9";
    }
}
