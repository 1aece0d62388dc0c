/*
 * Opens the all-time leaderboard with global ID "Captured Fishes" when this button is released. It
 * authenticates the local user first when needed and saves GoogleConnect = 1 on success. Without
 * network access it shows an error dialog, and on iPhone builds its parent object is deactivated
 * on enable, so the button is hidden.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class GoogleLeaderboardButton : MonoBehaviour
{
    private Vector3 originalSize;

    void OnEnable()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            transform.parent.gameObject.SetActive(false);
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
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // An already authenticated user goes straight to the leaderboard. Otherwise the
            // leaderboard opens from the Authenticate callback only after sign-in succeeds; a
            // failure only logs the error.
            if (NPBinding.GameServices.LocalUser.IsAuthenticated)
            {
                NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("Captured Fishes", eLeaderboardTimeScope.ALL_TIME, (string _error2) =>
                {
                    Debug.Log("Leaderboard view dismissed.");
                });
            }
            else
            {
                NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
                {
                    if (_success)
                    {
                        PlayerPrefs.SetInt("GoogleConnect", 1);
                        Debug.Log("Sign-In Successfully");
                        Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("Captured Fishes", eLeaderboardTimeScope.ALL_TIME, (string _error2) =>
                        {
                            Debug.Log("Leaderboard view dismissed.");
                        });
                    }
                    else
                    {
                        Debug.Log("Sign-In Failed with error " + _error);
                    }
                });
            }
        }
        else
        {
            // Reachability is checked before any game-services call. NotReachable leads only to
            // this dialog, whose callback logs which button closed it.
            NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "You're not connected to the Internet", "OK", (string _buttonPressed) =>
            {
                Debug.Log("Alert dialog closed");
                Debug.Log("ButtonPressed=" + _buttonPressed);
            });
        }
    }
}
