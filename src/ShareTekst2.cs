/*
 * Fills the attached Text with a second sharing instruction about sending a direct store link.
 * Polish is used when the language is "pl" and English for any other code, set once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareTekst2 : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Możesz również wysłać bezpośredni link do gry Static w sklepie Play. Możesz go wysłać SMS-em, e-mailem lub w inny sposób, jaki jest możliwy na Twoim urządzeniu.";
        }
        else
        {
            text.text = @"You can also send a direct link to the Static Game in Play Store. You can send it by SMS, e-mail or any other way that is possible on your device.";
        }


    }

}
