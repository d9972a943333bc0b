/*
 * Sets the attached UI Text once at start to a back label: Polish when the detected language is
 * "pl", English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Back : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"POWRÓT";
        }
        else
        {
            text.text = @"BACK";
        }
    }
}
