/*
 * Sets the attached UI Text once at start to a restart label, Polish for "pl" and English
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Restart : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"OD NOWA";
        }
        else
        {
            text.text = @"RESTART";
        }

    }

}
