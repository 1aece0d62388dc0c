/*
 * Shows a localized string on this GameObject: Start applies the saved language index, then the id
 * field is looked up through LocalizationText and written to a UI Text, or to an EasyFontTextMesh
 * when no Text is attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    public string id;

    void Start()
    {
        switch (PlayerPrefs.GetInt("language"))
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
        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().text = LocalizationText.GetText(id);
        }
        else
        {
            GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText(id);
        }
    }
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so Start rewrites this text after
    /// applying the saved language; later re-enables refresh it.
    /// </summary>
    void OnEnable()
    {
        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().text = LocalizationText.GetText(id);
        }
        else
        {
            GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText(id);
        }
    }
}
