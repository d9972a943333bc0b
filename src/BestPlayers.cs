/*
 * Sets the attached UI Text to a two-line best-players label. It is Polish for "pl" and English
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestPlayers : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"NAJLEPSI
GRACZE";
        }
        else
        {
            text.text = @"BEST
PLAYERS";
        }
    }
}
