/*
 * Envelope button that pays 65 coins for a fully watched rewarded ad and then hides its parent. If
 * no ad is ready on enable, the parent is hidden at once. Pressing shrinks it to 0.9; releasing
 * plays a sound and shows the ad only when online and ready. Skipped or failed ads change nothing.
 */
using UnityEngine;

public class EnvelopeButton : MonoBehaviour
{
    Vector3 originalSize;
    public CircleCollider2D settingsButton;

    private void OnEnable()
    {
        if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            // The collider turns on only if settingsButton's collider is on, so the envelope stays
            // untappable while menu colliders are switched off.
            if(settingsButton.enabled)
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }   
    void DeactivateEnvelope()
    {
        transform.parent.gameObject.SetActive(false);
    }
    public void ShowRewardedAd()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {

                const string RewardedPlacementId = "rewardedVideo";

                var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
                UnityEngine.Advertisements.Advertisement.Show(RewardedPlacementId, options);

            }
        }
    }
    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
            {
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(10, 1);

                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 65);
                // Hiding the parent right after payment means each activation can pay only once.
                transform.parent.gameObject.SetActive(false);
                break;
            }
            case UnityEngine.Advertisements.ShowResult.Skipped:
            {
                break;
            }
            case UnityEngine.Advertisements.ShowResult.Failed:
            {
                break;
            }
        }
    }

    private void OnMouseDown() => transform.localScale *= 0.9f;
    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.7f);
        ShowRewardedAd();
    }
}
