/*
 * Sets the attached UI Text once at start to the sound-effects option label, Polish for "pl" and
 * English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sfx : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Efekty";
        }
        else
        {
            text.text = @"SFX";
        }
    }
}
