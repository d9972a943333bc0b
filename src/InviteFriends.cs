/*
 * Sets the attached UI Text to a two-line invite-friends label. The verbatim string keeps its line
 * break, Polish for "pl", English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteFriends : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();

        if(LanguageDetect.GetLanguage() == "pl")
        {
            text.text = @"ZAPROŚ
ZNAJOMYCH";
        }
        else
        {
            text.text = @"INVITE
FRIENDS";
        }
    }
}
