/*
 * On Start, sets this object's Text to a two-line Polish or English prompt, chosen by the detected
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAddDesc : MonoBehaviour {

	Text text;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		if(LanguageDetect.GetLanguage() == "pl") text.text = "Obejrzyj reklamę\r\nDodatnowy samolot!";
		else text.text = "Watch AD\r\nGet an extra plane!";
	}
	
	
}
