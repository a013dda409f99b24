using UnityEngine;

public class FontScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scales the font to the screen height against a 1920 px reference, e.g. 40 at 960 px high
		// becomes 20.
		float scaleFactor = Screen.height / 1920f;

		print(scaleFactor + " scaleFactor");
		float fontSize = GetComponent<GUIText>().fontSize;
		print(fontSize + " fontSize");
		GetComponent<GUIText>().fontSize = (int)(fontSize * scaleFactor);
		print((int)(fontSize * scaleFactor) +" total");

	}
}
