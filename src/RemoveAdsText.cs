/*
 * Fills the attached Text with the long appeal shown before the ad-removal purchase. Polish is
 * used when the language is "pl" and English for every other language, both set once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsText : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            // Verbatim strings keep their embedded blank lines, so the paragraphs appear in the
            // Text exactly as laid out in the source.
            text.text = @"Nie lubisz reklam? Nikt nie lubi ...

Ale te kilka groszy z reklam pomaga mi poprawić mój domowy budżet i jest małą nagrodą za czas spędzony na nocnym programowaniu. Dzięki temu możesz dostać najlepszą grę, jaką mogę stworzyć.

Jeżeli zdecydujesz się wesprzeć moją skromną osobę w podziękowaniu reklamy przestaną Cię nękać.

Dziękuję!";
        }
        else
        {
            text.text = @"Don't you like advertising? Nobody likes ...

But these few pennies from the advertisements help to improve my home budget and is a small reward for the time spent on night programming so that you can get the best game I can create.

If you decide to support my modest person in return the ads will stop bothering you.

Thank You!";

        }

    }
}
