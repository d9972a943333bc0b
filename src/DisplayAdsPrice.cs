/*
 * Every frame, copies the Purchaser's PriceRemoveAds value as a string into this object's Text
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayAdsPrice : MonoBehaviour {

	Text text;

	Purchaser purchaser;
	
	void Awake ()
	{
		purchaser = FindObjectOfType<Purchaser>();
		text = GetComponent<Text>();
	}

	void Update () {
		text.text = purchaser.PriceRemoveAds.ToString();
	}
}
