/*
 * Shows the score with a language caption, counting the displayed number up toward
 * GameplayManager.Score. The start value comes from the score at Start, and the caption is chosen
 * once from the language code read in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
    private Text text;
    private GameplayManager gameplayManager;
    private int scoreDisplayValue;
    private string lang;
    private string langText;

    private void Awake()
    {
        text = GetComponent<Text>();
        gameplayManager = FindObjectOfType<GameplayManager>();
        lang = LanguageDetect.GetLanguage();

    }

    private void Start()
    {
        scoreDisplayValue = gameplayManager.Score;

        if (lang == "pl")
        {
            langText = @"Wynik: ";
        }
        else
        {
            langText = @"Score: ";
        }
    }

    /// <summary>
    /// Adds at most 10 per frame and clamps with Mathf.Min, so a jump from 0 to 35 shows 10, 20,
    /// 30, then 35. The displayed value only moves upward and stays put when Score is lower.
    /// </summary>
    private void Update()
    {
        if(scoreDisplayValue < gameplayManager.Score)
        {
            scoreDisplayValue = Mathf.Min(scoreDisplayValue + 10, gameplayManager.Score);
        }
        text.text = langText + scoreDisplayValue.ToString();
    }
}
