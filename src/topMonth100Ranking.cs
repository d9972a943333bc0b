/*
 * Downloads the monthly top-100 ranking once and builds one row per entry under this transform,
 * showing a loading animation while waiting. The reply is split on # into entries and each entry
 * on | into id, name and score; the local player's row is colored red. On failure this object's
 * Text shows a localized download error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class topMonth100Ranking : MonoBehaviour {

	Text text;

	string lang;

	[SerializeField] GameObject itemToPopulate;
	/// <summary>
	/// Holds only the most recently instantiated row.
	/// </summary>
	GameObject newEntry;

	[SerializeField] GameObject loadingAnimation;
	// Use this for initialization
	void Awake()
	{
		text = GetComponent<Text>();
		lang = LanguageDetect.GetLanguage();
	}
	void Start () {

		
		StartCoroutine(GetRankingIE());
	}

	IEnumerator GetRankingIE()
	{
		loadingAnimation.SetActive(true);

		WWW download = new WWW("http://games.example/balance/db_get_top_month_100.php");
		yield return download;

		if(download.error == null)
		{
			loadingAnimation.SetActive(false);
			string [] splitedResults = download.text.Split ('#');

			Color32 textColor;

			// Advances for empty chunks too, so "a#b#" builds rows 1 and 2 and leaves count at 4.
			int count = 1;

			foreach(string res in splitedResults)
			{	

				if(res != "")
				{
					// Parents the row to this object, and the rename drops Unity's (Clone) suffix.
					newEntry = Instantiate(itemToPopulate, transform);
					newEntry.name = itemToPopulate.name;

					// An entry with fewer than three fields throws, which stops the coroutine
					// after the earlier rows are built.
					string [] splitedResult = res.Split('|');

				

					if(splitedResult[0] == PlayerPrefsManager.GetPlayerID())
					{
						textColor = new Color32(255,0,0,255);
					}else
					{
						textColor = new Color32(50,50,50,255);
					}
				
					
					newEntry.GetComponent<ItemToPopulate>().place.text = count.ToString();
					newEntry.GetComponent<ItemToPopulate>().place.color = textColor;

					newEntry.GetComponent<ItemToPopulate>().playerName.text = splitedResult[1];	
					newEntry.GetComponent<ItemToPopulate>().playerName.color = textColor;

					newEntry.GetComponent<ItemToPopulate>().score.text = splitedResult[2];	
					newEntry.GetComponent<ItemToPopulate>().score.color = textColor;
				}
				count++;

			}

			
		}else
		{
			loadingAnimation.SetActive(false);
			if (lang == "pl")
			{
				text.text = "Błąd pobierania.... Sprawdź połączenie internetowe!";
			}
			else
			{
				text.text = "Download error.... Check your internet connection!";
			}
		}

	}
}
