/*
 * Sets the attached UI Text to a two-line new-game label, Polish when the language is "pl" and
 * English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGame : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"NOWA
GRA";
        }
        else
        {
            text.text = @"NEW
GAME";
        }
    }
}
