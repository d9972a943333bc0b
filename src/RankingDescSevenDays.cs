/*
 * Shows a description of when the ranking period starts. Awake caches the Text and the language
 * code, and Start writes the Polish string for "pl" or the English one for any other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingDescSevenDays : MonoBehaviour {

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
            text.text = @"Ranking rozpoczyna się od każdego pierwszego dnia miesiąca";
        }
        else
        {
            text.text = @"The ranking starts on the first day of each month.";
        }
    }
}
