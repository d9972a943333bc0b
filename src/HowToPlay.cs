/*
 * Sets the attached UI Text once at start to a how-to-play label, Polish for "pl" and English for
 * any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"JAK GRAĆ?";
        }
        else
        {
            text.text = @"HOW TO PLAY?";
        }

    }

}
