/*
 * Shows the next opponent above the player's score and slides it out once that score is passed. A
 * coroutine polls a web endpoint every second with the score and, while the panel is hidden, fills
 * the text and plays the in-animation. CheckCurrentScore runs every half second and plays the
 * out-animation. scoreIsHidden changes only through the two public setters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VsScoreManager : MonoBehaviour
{

    Animator myAnim;
    Text text;
	/// <summary>
	/// Is 0 before any reply and -1 after a BEST reply, and the out-check skips both values.
	/// </summary>
	int currentOpponentScore;

	bool scoreIsHidden;

	string lang;

	GameplayManager gameplayManager;

    void Awake()
    {
        myAnim = GetComponent<Animator>();
        text = GetComponentInChildren<Text>();

		lang = LanguageDetect.GetLanguage();

		gameplayManager = FindObjectOfType<GameplayManager>();

      
    }

    void Start()
    {
		scoreIsHidden = true;
        InvokeRepeating("CheckCurrentScore", 0, 0.5f); 		
		StartCoroutine(CheckNextOpponentIE());
    }

    void CheckCurrentScore()
	{
		// For example, with an opponent at 120, the player at 130 and the panel shown, the panel
		// slides out; the > 0 test keeps the record banner up.
		if(currentOpponentScore < gameplayManager.Score  && scoreIsHidden == false && currentOpponentScore > 0)
		{
			myAnim.Play("VsAnimationOut");
		}
	}

	IEnumerator CheckNextOpponentIE()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);

			WWW download = new WWW("http://games.example/balance/db_get_next_opponent.php?score=" + gameplayManager.Score);
			yield return download;

			if(download.error == null && scoreIsHidden == true)
			{
				if(download.text == "BEST")
				{
					if(lang == "pl") text.text = "REKORD!";
					else text.text = "RECORD!";
					myAnim.Play("VsAnimationIn");
					currentOpponentScore = -1;
				}else
				{
					// Expects position|name|score; a malformed reply throws and ends the polling
					// coroutine.
					string [] result = download.text.Split ('|');
				
					int pos = int.Parse (result [0]);
					currentOpponentScore = int.Parse (result [2]);

					if(scoreIsHidden == true)
					{
						text.text = result[0] + ". " + result[1] + ": " + result[2];
						myAnim.Play("VsAnimationIn");
					}
				}
			}
		}
	}
	public void ChangeBoolToHidden()
	{
		scoreIsHidden = true;
	}

	public void ChangeBoolToNotHidden()
	{
		scoreIsHidden = false;
	}

}
