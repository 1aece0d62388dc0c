/*
 * Shares a screenshot through the native plugin's share sheet. Press shrinks the button to 80% and
 * pauses its Animator. Release restores both, plays a sound and starts a coroutine. The coroutine
 * waits for the end of the frame, reads the whole screen into an RGB texture, and shows it with
 * localized text in the share view, whose result is only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class ShareMiniGames : MonoBehaviour
{

    Vector3 originalSize;
    private Texture2D screenShot;

    private Rect rect;
    private SpriteRenderer sprite;
    private Texture2D textureBytes;

    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }

    void SaveImageToGalleryFinished(bool _saved)
    {
        ShowAlertDialogWithSingleButton();
    }

    void ShowAlertDialogWithSingleButton()
    {
        // The completion handler ignores which button was pressed.
        UI.AlertDialogCompletion _onComplete = (_buttonPressed) => 
        {
            return;
        };

        NPBinding.UI.ShowAlertDialogWithSingleButton(LocalizationText.GetText("ImageTitle"), LocalizationText.GetText("ImageBody"), "OK", _onComplete);
    }

    void ShowShare(eShareResult _eResult)
    {
        Debug.Log(_eResult);
    }

    IEnumerator TakePhoto()
    {
        // NOTE: this coroutine is defined for capturing screenshot at the end of the frame
        yield return new WaitForEndOfFrame();

        // Covers the full screen from the bottom-left corner, matching the texture size created
        // below.
        rect = new Rect(0, 0, Screen.width, Screen.height);

        // The previous capture is destroyed before a new one is made, so repeated shares keep only
        // one screenshot texture alive; textureBytes refers to that same texture.
        if (screenShot != null)
        {
            Destroy(screenShot);
        }
        screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        if (screenShot != null)
        {
            //put buffer into texture  
            screenShot.ReadPixels(rect, 0, 0);
            // ReadPixels only fills the texture's CPU-side copy, and Apply uploads it before the
            // image is attached.
            screenShot.Apply();

            textureBytes = screenShot;

            ShareSheet _shareSheet = new ShareSheet();
            _shareSheet.AttachImage(textureBytes);

            _shareSheet.Text = LocalizationText.GetText("ShareFish");

            NPBinding.Sharing.ShowView(_shareSheet, ShowShare);
        }


    }



    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        StartCoroutine(TakePhoto());
    }


}
