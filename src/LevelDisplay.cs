/*
 * Shows the current level as a caption plus the level number. Awake picks the caption once from
 * the language code.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDisplay : MonoBehaviour
{
    private Text text;
    private GameplayManager gameplayManager;
    private string lang;
    private string langText;

    private void Awake()
    {
        text = GetComponent<Text>();
        gameplayManager = FindObjectOfType<GameplayManager>();
        lang = LanguageDetect.GetLanguage();

        if (lang == "pl")
        {
            langText = @"Poziom: ";
        }
        else
        {
            langText = @"Level: ";
        }


    }

    /// <summary>
    /// Reads the level from the cached GameplayManager on each frame, so changes show at once; with
    /// level 3 the English text is "Level: 3".
    /// </summary>
    private void Update()
    {
        text.text = langText + gameplayManager.Level.ToString();
    }
}
