/*
 * Every frame, shows this Image fully opaque when the stored difficulty is 2 and at 0.3 alpha
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class EasyButtonManager : MonoBehaviour {

	Image myImage;
	Color c;

	void Start () {
		myImage = GetComponent<Image>();
		c = myImage.color;
	}

	void Update ()
	{
		if(PlayerPrefsManager.GetDifficulty() == 2)
		{
			c.a = 1f;
		}else
		{
			c.a = 0.3f;
		}
		myImage.color = c;
	}
}
