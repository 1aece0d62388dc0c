/*
 * Button that, on release, trades one currency for the other in EncryptedPlayerPrefs when the
 * player has enough of the currency being spent. Pressing shrinks the button to 90%, and releasing
 * restores the scale saved in Start. Release then starts NoTransaction's CancelTransaction
 * coroutine on noButton before the balance is checked, so the prompt closes whether or not the
 * trade happens.
 */
using UnityEngine;

public class YesTransaction : MonoBehaviour {
    public int transactionNumber;
    private Vector3 originalSize;
    public GameObject storeBanner;
    public GameObject storeButton;
    public GameObject needGems;
    public GameObject needCoins;
    public GameObject noButton;

    void Start() {
        originalSize = transform.localScale;
    }

    void OnMouseDown() {
        transform.localScale = transform.localScale * 0.9f;
    }

    void OnMouseUp() {
        transform.localScale = originalSize;
        noButton.GetComponent<NoTransaction>().StartCoroutine(noButton.GetComponent<NoTransaction>().CancelTransaction());

        // Transaction 1 spends 1000 coins for 3 jewels, and any other number spends 2 jewels for
        // 500 coins. For example, with 1200 coins transaction 1 leaves 200 coins and adds 3
        // jewels, while with 999 coins nothing changes.
        if (transactionNumber == 1) {
            if (EncryptedPlayerPrefs.GetInt("coin_currency_ID") >= 1000) {
                CoinParticle.particlePosition = needGems.transform.position;
                CoinParticle.CallNonStaticEmission(3, 0);

                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);

                EncryptedPlayerPrefs.SetInt("coin_currency_ID",EncryptedPlayerPrefs.GetInt("coin_currency_ID") - 1000);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID",EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 3);
            }
        } else {
            if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 2) {
                CoinParticle.particlePosition = needCoins.transform.position;
                CoinParticle.CallNonStaticEmission(10, 1);

                GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

                EncryptedPlayerPrefs.SetInt("jewel_currency_ID",EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - 2);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID",EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 500);
            }
        }
    }
}
