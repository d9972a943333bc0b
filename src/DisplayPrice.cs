/*
 * Caches this object's Text and the scene's Purchaser on Awake, while Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayPrice : MonoBehaviour {

	Text text;
	Purchaser purchaser;

	void Awake()
	{
		text = GetComponent<Text>();
		purchaser = FindObjectOfType<Purchaser>();
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
