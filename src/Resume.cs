/*
 * Sets the attached UI Text once at start to a resume label, Polish for "pl" and English for other
 * languages.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resume : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Dalej";
        }
        else
        {
            text.text = @"Resume";
        }

    }

}
