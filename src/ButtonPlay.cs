using UnityEngine;

/// <summary>
/// Starts a round on tap, but never after a game over, until the scene reloads.
/// </summary>
public class ButtonPlay : MonoBehaviour {

	// Use this for initialization
	void  Start () {

	}
	
	// Update is called once per frame
	void  Update () {

	}

	void  OnMouseDown (){
		if (!GameScene.gameOver) {
			GameScene.gameStart = true;
			// Turns off the full-screen popup collider so taps reach the answer buttons.
			GameScene.playCollider.enabled = false;
			GameScene.hidePop();
		}
	}
}
