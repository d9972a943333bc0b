/*
 * Sets the attached UI Text to the two-line support-and-remove-ads button label, Polish for "pl"
 * and English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAds : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"WSPARCIE
& USUŃ REKLAMY";
        }
        else
        {
            text.text = @"SUPPORT
& REMOVE ADS";
        }

    }
}
