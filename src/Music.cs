/*
 * Sets the attached UI Text once at start to the music option label, Polish for "pl" and English
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Muzyka";
        }
        else
        {
            text.text = @"Music";
        }
    }
}
