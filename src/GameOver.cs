/*
 * Drives the single-player game-over panel: it shows the final score and the missed question with
 * both answers coloured, and marks the current difficulty. It also handles replay, main menu,
 * social sharing and choosing a difficulty for the next round. It reads round state from GameScene
 * and the question texts from Util, so that state must be set before the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class GameOver : MonoBehaviour {

	public static GameOver Instance;

	public Text scoreTxt;
	public Text wrongAnsTxt;
	public Text questionTxt;
	public Text ans_1_Txt;
	public Text ans_2_Txt;

	public GameObject easyChkBox;
	public GameObject mediumChkBox;
	public GameObject hardChkBox;

	public Color correctColor;
	public Color wrongColor;


	/// <summary>
	/// Marks the difficulty before filling texts; OnDisable clears all three boxes, so the next
	/// enable shows only the current level.
	/// </summary>
	void  OnEnable() {
		checkLevel();
		init();
	}


	void OnDisable(){
		resetChkBox();
	}
	

	void Start () {
		// Instance is set only in Start, which Unity runs after the first OnEnable.
		Instance = this;
	}


	private void init(){
		scoreTxt.text = GameScene.scoreNum.ToString();
		questionTxt.text = Util.eqQuestion+" = ";
		ans_1_Txt.text = Util.eqAns1;
		ans_2_Txt.text = Util.eqAns2;
		// When ansBlockNum is 1, answer 1 is coloured correct and the other answer fills the
		// wrong-answer text. Values other than 1 or 2 leave the colours and that text unchanged.
		if (Util.ansBlockNum == 1) {
			ans_1_Txt.color = correctColor;
			ans_2_Txt.color = wrongColor;
			wrongAnsTxt.text = ans_2_Txt.text;
		}else if(Util.ansBlockNum == 2){
			ans_2_Txt.color = correctColor;
			ans_1_Txt.color = wrongColor;
			wrongAnsTxt.text = ans_1_Txt.text;
		}

	}

	private void resetChkBox(){
		easyChkBox.SetActive(false);
		mediumChkBox.SetActive(false);
		hardChkBox.SetActive(false);
	}

	private void checkLevel(){
		
		if(GameScene.instance.level == GameScene.LEVEL.easy){
			easyChkBox.SetActive(true);
		}else if(GameScene.instance.level == GameScene.LEVEL.medium){
			mediumChkBox.SetActive(true);
		}else if(GameScene.instance.level == GameScene.LEVEL.hard){
			hardChkBox.SetActive(true);
		}
	}

	public void onPlayAgain(){

		// Reloading the active scene reruns GameScene.Start, which resets the static score and
		// flags for a fresh round.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		Util.FirebaseLogEvent("replay");
	}

	public void onMainMenu(){
		SceneManager.LoadScene(0);
	}

	public void onFacebookBtn(){

		var shareContent = new FacebookShareContent();
		shareContent.contentURL = Constants.url;
		shareContent.quote = Util.getDescription();
		
		FacebookCombo.showFacebookShareDialog( shareContent );
		
		Util.FirebaseLogEvent("facebook_share");
	}

	public void onTwitterBtn(){

		// A user who is not logged in only sees the login dialog; nothing is posted on that press.
		if (TwitterAndroid.isLoggedIn()) {
			TwitterAndroid.postStatusUpdate(Util.getDescription()+"\n"+Constants.url);
		}
		else {
			TwitterAndroid.showLoginDialog();
		}

		Util.FirebaseLogEvent("twitter_share");

	}

	/// <summary>
	/// Each action is delayed 0.3 s so the click sound starts before a scene load or dialog. Invoke
	/// finds the method by its name, so each case string must match a method name exactly.
	/// </summary>
	public void OnButtonPress(string name){
		switch(name){
		case "onPlayAgain":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			Invoke("onPlayAgain",0.3f);
			break;
		case "onMainMenu":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			Invoke("onMainMenu",0.3f);
			break;
		case "onFacebookBtn":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			Invoke("onFacebookBtn",0.3f);
			break;
		case "onTwitterBtn":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			Invoke("onTwitterBtn",0.3f);
			break;
		}
	}

	/// <summary>
	/// The saved index, 0 to 2, is read by GameScene.Start on the next scene load, so the current
	/// round's speed is unchanged.
	/// </summary>
	public void onLevelBtn(string name){
		resetChkBox();
		switch(name){
		case "easy":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			easyChkBox.SetActive(true);
			PlayerPrefs.SetInt("level",0);
			break;
		case "medium":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			mediumChkBox.SetActive(true);
			PlayerPrefs.SetInt("level",1);
			break;
		case "hard":
			GameScene.instance.soundSFX(GameScene.instance.buttonUIClip);
			hardChkBox.SetActive(true);
			PlayerPrefs.SetInt("level",2);
			break;
		}

	}
}
