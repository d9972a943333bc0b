using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the player's ID, name and best score to the ranking server and shows the place it answers.
/// </summary>
public class GetRankingScores : MonoBehaviour
{
    private Text text;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void Start()
    {
        UpdateScores();
    }

    public void UpdateScores()
    {
        StartCoroutine(UpdateScoresIE());
    }

    IEnumerator UpdateScoresIE()
    {
        WWW download = new WWW("http://games.example/balance/db_update_score.php?id=" + Uri.EscapeDataString(PlayerPrefsManager.GetPlayerID())
            + "&name=" + Uri.EscapeDataString(PlayerPrefsManager.GetPlayerName()) + "&score=" + PlayerPrefsManager.GetBestScore());
        yield return download;

        if (download.error == null)
        {
            text.text = download.text;
        }
    }
}
