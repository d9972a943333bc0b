using UnityEngine;
using UnityEngine.UI;

public class GotIt : MonoBehaviour
{
    private Text text;

    // Start is called before the first frame update
    private void Start()
    {
        // Assumes a Text component on this GameObject; otherwise the assignments below throw.
        text = GetComponent<Text>();
        // Any result other than "pl", including null, falls back to the English caption.
        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = "Rozumiem!";
        }
        else
        {
            text.text = "Got it!";
        }
    }
}
