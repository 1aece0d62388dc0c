/*
 * Opens the native share sheet through the VoxelBusters NativePlugins, with an assigned image and
 * localized text. The share result is only logged. SaveImageToGalleryFinished, when called, shows
 * a localized single-button alert.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Sharing;
using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.NativePlugins.UI;

public class ShareButton : MonoBehaviour
   {
   private Vector3 originalSize;

   /// <summary>
   /// The image attached to each share sheet this button opens.
   /// </summary>
   public Texture2D textureBytes;

   // Use this for initialization
   void Start()
      {
      originalSize = transform.localScale;
      }
   private void SaveImageToGalleryFinished(bool _saved)
      {
      // The same alert appears whatever _saved is.
      ShowAlertDialogWithSingleButton();
      }

   private void ShowAlertDialogWithSingleButton()
      {
      // The button callback is empty, so pressing OK just closes the alert.
      NPBinding.UI.ShowAlertDialogWithSingleButton(LocalizationText.GetText("ImageTitle"), LocalizationText.GetText("ImageBody"), "OK", delegate (string _buttonPressed) {
      });
      }

   private void ShowShare(eShareResult _eResult)
      {
      Debug.Log(_eResult);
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
      GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
      // A new ShareSheet is built on each release, so it carries the current localized text and
      // texture.
      ShareSheet shareSheet = new ShareSheet();

      // Attach the image to share
      shareSheet.AttachImage(textureBytes);

      // Attach text if required
      shareSheet.Text = LocalizationText.GetText("ShareFish");

      // ShowShare receives the outcome once the native view closes.
      NPBinding.Sharing.ShowView(shareSheet, ShowShare);
      }
   }
