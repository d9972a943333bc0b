/*
 * Sets the attached UI Text to a note that ad sound does not follow the game's settings. The
 * Polish text is for "pl" and the English text for other languages.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundWarning : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Reklamy są niezależne od ustawień w grze. Jeżeli chcesz aby urządzenie nie emitowało dźwięków - wycisz je.";
        }
        else
        {
            text.text = @"Advertisements are independent of game settings. If you want the device not to emit any sounds - mute it.";
        }

    }

}
