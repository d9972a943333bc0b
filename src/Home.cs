/*
 * Sets the attached UI Text to "Menu". The string is the same for "pl" and for every other
 * detected language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Menu";
        }
        else
        {
            text.text = @"Menu";
        }
    }
}
