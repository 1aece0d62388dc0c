/*
 * Acts as a coin button: pressing shrinks it to 80%, and releasing restores its size, plays the
 * counter animation, emits coin particles at its position and adds 10 saved coins.
 */
using UnityEngine;

public class GiveCoins : MonoBehaviour
{
    /// <summary>
    /// Saved in Start so OnMouseUp resets to the true size, not a size already scaled by 0.8.
    /// </summary>
    private Vector3 originalSize;
    public Animator storeCount;

    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }

    private void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        storeCount.SetBool("Enter", true);
        CoinParticle.particlePosition = transform.position;
        CoinParticle.CallNonStaticEmission(10, 1);
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 10));
    }
}
