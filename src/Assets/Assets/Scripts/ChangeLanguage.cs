/*
 * Each release of this button moves the game language to the next index from 0 to 4, stored in the
 * PlayerPrefs key "language", and applies the matching code to LocalizationText. It then toggles
 * each listed Language component off and on and rebuilds the current task line from the encrypted
 * Steps and ActualTask values in the new language.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour
{

    private Vector3 originalSize;
    public EasyFontTextMesh taskText;
    public Language[] changeLocalization;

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

        // Wraps after the last index: at 4, 4 + 1 == 5 stores 0. Otherwise the stored index goes
        // up by one, so 2 becomes 3.
        if (PlayerPrefs.GetInt("language") + 1 == 5)
        {
            PlayerPrefs.SetInt("language", 0);
        }
        else
        {
            PlayerPrefs.SetInt("language", PlayerPrefs.GetInt("language") + 1);
        }

        int indexSelected = PlayerPrefs.GetInt("language");
        switch (indexSelected)
        {
            case 0:
                LocalizationText.SetLanguage("EN");
                break;
            case 1:
                LocalizationText.SetLanguage("ES");
                break;
            case 2:
                LocalizationText.SetLanguage("PO");
                break;
            case 3:
                LocalizationText.SetLanguage("CHS");
                break;
            case 4:
                LocalizationText.SetLanguage("CHT");
                break;
        }

        for (int i = 0; i < changeLocalization.Length; i++)
        {
            // Setting enabled to false and then true makes Unity call OnDisable and then OnEnable
            // on each Language component whose object is active.
            changeLocalization[i].enabled = false;
            changeLocalization[i].enabled = true;
        }

        // A Steps value of 0 shows the TaskComplete text. Otherwise ActualTask picks the mission:
        // up to 2 is Mission1, 3 and 4 are Mission2, 5 to 7 are Mission3, and 8 or more is
        // Mission4. The step count goes between the mission's -1 and -2 text parts.
        if (EncryptedPlayerPrefs.GetInt("Steps") != 0)
        {
            if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
            {
                taskText.Text = LocalizationText.GetText("Mission1-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission1-2");
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") > 2 && EncryptedPlayerPrefs.GetInt("ActualTask") < 5)
            {
                taskText.Text = LocalizationText.GetText("Mission2-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission2-2");
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
            {
                taskText.Text = LocalizationText.GetText("Mission3-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission3-2");
            }
            else
            {
                taskText.Text = LocalizationText.GetText("Mission4-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission4-2");
            }
        }
        else
        {
            taskText.Text = LocalizationText.GetText("TaskComplete");
        }
    }
}
