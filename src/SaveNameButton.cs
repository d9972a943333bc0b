/*
 * Saves the player name typed into the parent InputField. Start fills the field with the stored
 * name, hides the saved icon and hooks the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class SaveNameButton : MonoBehaviour
{
    private Button button;
    private InputField nameField;
    private GetRankingScores getRankingScores;
    [SerializeField] private GameObject savedIco;

    private void Awake()
    {
        button = GetComponent<Button>();
        nameField = GetComponentInParent<InputField>();
        getRankingScores = FindObjectOfType<GetRankingScores>();
    }

    private void Start()
    {
        nameField.text = PlayerPrefsManager.GetPlayerName();

        button.onClick.AddListener(() => SaveMyName());

        savedIco.SetActive(false);
    }

    /// <summary>
    /// An empty field is ignored. Otherwise only ASCII letters, digits and spaces are kept, so
    /// "Jan_K!" is saved as "JanK". A name that strips down to "" is still saved, and GetPlayerName
    /// later turns it into "Player". After saving, the icon is shown and the ranking scores are
    /// refreshed.
    /// </summary>
    private void SaveMyName()
    {
        if (nameField.text != "")
        {
            nameField.characterLimit = 20;

            nameField.text = Regex.Replace(nameField.text, @"[^a-zA-Z0-9 ]", "");
            PlayerPrefsManager.SetPlayerName(nameField.text);

            savedIco.SetActive(true);

            getRankingScores.UpdateScores();

        }
    }
}
