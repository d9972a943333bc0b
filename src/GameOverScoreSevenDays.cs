/*
 * Shows a ranking-position caption in the attached Text. Awake caches the Text and the language
 * code, and Start uses them, so the Polish text appears only when that code is "pl".
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScoreSevenDays : MonoBehaviour {

    private Text text;
    private string lang;

    private void Awake()
    {
        text = GetComponent<Text>();
        lang = LanguageDetect.GetLanguage();
    }

    private void Start()
    {
        if (lang == "pl")
        {
            text.text = @"Twoja pozycja w rankingu";
        }
        else
        {
            text.text = @"Your position in the ranking";
        }
       
    }
}
