/*
 * Plays the assigned clip at the main camera when the button is pressed.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	public AudioClip clip;

	// Use this for initialization
	void Start () {
	
	}

	public void onButtonPress(){
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}
}
