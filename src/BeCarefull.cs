/*
 * Sets the attached UI Text once at start to a warning: Polish for the "pl" language, English for
 * any other.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeCarefull : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Uważaj!";
        }
        else
        {
            text.text = @"Be careful!";
        }
    }
}
