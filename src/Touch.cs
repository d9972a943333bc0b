/*
 * On Start, labels this object's Text in Polish when the detected language is pl, and in English
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Touch : MonoBehaviour 
{

  

	Text text;
	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
        if (LanguageDetect.GetLanguage() == "pl") text.text = "Dotnij";
        else text.text = "Touch";
	}
	
}
