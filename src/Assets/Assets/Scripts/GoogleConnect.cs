/*
 * Turns game-services sign-in on and off from one button and shows the state through the sprite
 * material: pixelPerfect when connected and blackWhite otherwise. The PlayerPrefs key
 * GoogleConnect records whether the user chose to be connected. OnEnable reads that key, together
 * with network reachability and the live IsAuthenticated flag, to pick the material. OnMouseUp
 * signs the user out when the key is 1 and authenticates otherwise. The key and material change
 * only inside the sign-in and sign-out callbacks, once the result is known. On iPhone builds the
 * object deactivates itself when enabled.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class GoogleConnect : MonoBehaviour
{
    private Vector3 originalSize;
    public Material blackWhite, pixelPerfect;
    private LocalUser localUser;

    void OnEnable()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // The colored material needs all three conditions: the network is reachable,
                // GoogleConnect == 1, and the user is authenticated. A saved 1 whose session is no
                // longer authenticated still shows blackWhite.
                if (PlayerPrefs.GetInt("GoogleConnect") == 1)
                {
                    if (NPBinding.GameServices.LocalUser.IsAuthenticated)
                    {
                        GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    }
                    else
                    {
                        GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    }
                }
                else
                {
                    GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                }
            }
            else
            {
                GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
            }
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

        // The saved key picks the action, not IsAuthenticated. With network available, a saved 1
        // leads to sign-out even when the user is not currently authenticated.
        if (PlayerPrefs.GetInt("GoogleConnect") == 1)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) =>
                {
                    if (_success)
                    {
                        // Only a successful sign-out clears the key and switches to blackWhite; on
                        // failure both stay as they were and the failure is logged.
                        PlayerPrefs.SetInt("GoogleConnect", 0);
                        Debug.Log("Local user is signed out successfully!");
                        GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    }
                    else
                    {
                        Debug.Log("Request to signout local user failed.");
                    }
                });
            }
            else
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "You're not connected to the Internet", "OK", (string _buttonPressed) =>
                {
                    Debug.Log("Alert dialog closed");
                    Debug.Log("ButtonPressed=" + _buttonPressed);
                });
            }
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
                {
                    if (_success)
                    {
                        PlayerPrefs.SetInt("GoogleConnect", 1);
                        Debug.Log("Sign-In Successfully");
                        Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                        GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    }
                    else
                    {
                        Debug.Log("Sign-In Failed with error " + _error);
                        // A failed sign-in writes 0 and sets blackWhite, so the key and sprite
                        // both show the not-connected state.
                        GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                        PlayerPrefs.SetInt("GoogleConnect", 0);
                    }
                });
            }
            else
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "Unable to connect to the Internet", "OK", (string _buttonPressed) =>
                {
                    Debug.Log("Alert dialog closed");
                    Debug.Log("ButtonPressed=" + _buttonPressed);
                });
            }
        }
    }
}
