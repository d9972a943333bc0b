/*
 * Sets the attached UI Text once at start to a static level caption, in Polish for "pl" and
 * English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Poziom";
        }
        else
        {
            text.text = @"Level";
        }

    }

}
