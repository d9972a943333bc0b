/*
 * Sets the attached UI Text once in Start to a game-over label. It is Polish for "pl" and English
 * for any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    private Text text;
    
    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"KONIEC";
        }
        else
        {
            text.text = @"GAME OVER";
        }

    }
}
