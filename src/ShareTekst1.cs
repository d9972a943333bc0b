/*
 * Fills the attached Text with a first sharing instruction, a short heading and a paragraph. The
 * Polish text is used for "pl" and the English text otherwise, set once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareTekst1 : MonoBehaviour {

    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            // The verbatim string keeps its blank line, which separates the heading from the
            // paragraph.
            text.text = @"To bardzo proste!

Możesz polubić stronę Static Game na Facebooku. Wystarczy jedno kliknięcie, aby Twoi znajomi zobaczyli fajną grę i być może dołączą i zagrają z Tobą. (Nie musisz się logować!)";
        }
        else
        {
            text.text = @"It is very easy!

You can like Static Game Facebook page. With a single click, your friends will see a cool game and maybe they will join and play with you. (You don't have to log in!)";
        }

    }
}
