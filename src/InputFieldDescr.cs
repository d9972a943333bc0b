/*
 * Shows the rules for the name input field in the attached Text: at most 20 characters, letters
 * and digits only. Awake caches the Text and the language code, then Update writes the matching
 * string again on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldDescr : MonoBehaviour {

    private Text text;
    private string lang;

    private void Awake()
    {
        text = GetComponent<Text>();
        lang = LanguageDetect.GetLanguage();
    }

    private void Update()
    {
        if (lang == "pl")
        {
            text.text = @"Podaj imię. Maksymalnie 20 znaków. Tylko litery i cyfry";   
        }
        else
        {
            text.text = @"Enter name. Max 20 chars. Letters and numbers only.";
        }
       
    }

}
