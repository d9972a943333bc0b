/*
 * On Start, sets this object's Text to a Polish heading when the detected language is pl, and to
 * English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPlayersThisMonth : MonoBehaviour 
{


	Text text;
	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
		if(LanguageDetect.GetLanguage() == "pl") text.text = "Najlepszych 100 graczy w tym miesiącu";
		else text.text = "Top 100 Player this month";
	}
	
	

}
