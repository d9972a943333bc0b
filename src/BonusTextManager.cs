/*
 * Applies a caller-supplied string, color and font size to the first Text found among this
 * object's children.
 */
using UnityEngine;
using UnityEngine.UI;


public class BonusTextManager : MonoBehaviour {

	Text text;

	void Awake()
	{
		
		text = GetComponentInChildren<Text>();
	}

	public void SetText(string _text, Color _color, int _size)
	{
		text.color = _color;
		text.text = _text;
		text.fontSize = _size;
	}

	
}
