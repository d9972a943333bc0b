/*
 * Sets the attached UI Text once at start to the invite heading, using the Polish string only for
 * "pl".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareTitle : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if (LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"Zaproś i graj ze znajomymi!";
        }
        else
        {
            text.text = @"Invite and play with friends!";
        }
    }
}
