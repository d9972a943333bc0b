/*
 * Sets the attached UI Text once at start to an options label, Polish for "pl" and English for any
 * other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"OPCJE";
        }
        else
        {
            text.text = @"OPTIONS";
        }

    }
}
