/*
 * Runs a single round: it reads the chosen difficulty, tracks score and play time, and shows
 * encouragement popups. When the round ends it handles scoring, stats, leaderboards, ads and the
 * name dialog. Its static flags and score are shared with the answer and play buttons, which set
 * gameStart and gameOver. Update watches those flags and starts the delayed game-over coroutine,
 * which either reports to the multiplayer opponent or runs the single-player end flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine.UI;
using Tapdaq;

public class GameScene : MonoBehaviour {

	public GameObject gameOverScreen;
	public GameObject gameOverMultiScreen;

	public static bool gameOver;
	public static bool gameStart;
	public static float speed;
	public static int scoreNum;
	public static int bestNum;
	public Text scoreText;
	public Text bestText;

	public static GameObject bgPop;
	public static GameObject BGPopGameOverTitle;
	public static GameObject BGPopRetry;
	public static GameObject gameOverTxt;
	public static GameObject MainMenuObj;
	public static BoxCollider playCollider;

	public bool isBest;
	public static float scaleFactor;
	public static GameScene instance;
	public AudioClip correctAnsClip;
	public AudioClip wrongAnsClip;
	public AudioClip buttonUIClip;
	public AudioClip bestScoreClip;
	public string [] messageList;
	public GameObject popupMsgObj;
	public GameObject userDialog;
	public InputField inputField;
	public GameObject achievementBanner;
	public Text achNameTxt;
	[HideInInspector]
	public LocalScore localScore;
	private string userName = "";

	private float playTime = 0;
	private bool isPopup;
	public LEVEL level;

	// Use this for initialization
	void  Start () {
		// This is the inverse of FontScale's factor; for example a 960 px high screen gives 2.
		scaleFactor = 1920f / Screen.height;
		instance = this;
		isBest = false;
		playTime = 0;
		gameOver = false;
		gameStart = false;
		speed = 1;
		scoreNum = 0;
		Util.isHardLvl = false;
		// The saved level index, 0 by default, selects the speed, and the speed then selects the
		// best-score key and the LEVEL below.
		speed = Util.levels[PlayerPrefs.GetInt("level",0)];
		print ("speed = "+speed);

		if (speed == 0.6f) {
			bestNum = PlayerPrefs.GetInt ("best_easy", 0);	
			level = LEVEL.easy;
		} else if (speed == 1.2f) {
			bestNum = PlayerPrefs.GetInt ("best_medium", 0);
			level = LEVEL.medium;
		} else if (speed == 1.8f) {
			bestNum = PlayerPrefs.GetInt ("best_hard", 0);
			Util.isHardLvl = true;
			level = LEVEL.hard;
		}

		bestText.text = "" + bestNum;

		bgPop = GameObject.Find("BGPop");
		BGPopGameOverTitle = GameObject.Find("BGPopGameOverTitle");
		gameOverTxt = GameObject.Find("GameOverTxt");
		playCollider = bgPop.GetComponent<BoxCollider>();

		FacebookCombo.init();
		TwitterAndroid.init(Constants.twitter_api_key,Constants.twitter_secret_key,"http://prime31.com/callback");

		// Init must run after level is set, because getCurrentLevel keys the score and stat loads
		// on it.
		Init();

		if(Util.isMultiplayer){
			MultiPlayerManager.Instance.MultiplayerStarted();
		}

	}

	void Init(){
		Util.localScores = Util.getLocalScores(getCurrentLevel());
		localScore = new LocalScore();
		Stat.loadStat(getCurrentLevel());
	}

	public string getCurrentLevel(){
		string level_desc="";
		if (level == LEVEL.easy) {
			level_desc = "easy";
		} else if (level == LEVEL.medium) {
			level_desc = "medium";
		} else if (level == LEVEL.hard) {
			level_desc = "hard";
		}
		return level_desc;
	}

	void Update(){
		// Clearing gameStart makes this fire once per round, and re-enabling the collider lets the
		// play area take taps again.
		if(gameOver && gameStart){
			gameStart = false;
			playCollider.enabled = true;
			StartCoroutine(showGameOver(0.5f));
		}

		// A message shows once at each multiple of 20. At 20 isPopup blocks repeats until the
		// score reaches 21, where the check below clears it for 40.
		if((scoreNum % 20) == 0 && scoreNum>0 && !isPopup){
			isPopup = true;
			popupMsgObj.GetComponent<Text>().text = messageList[Random.Range(0,messageList.Length)];
			popupMsgObj.SetActive(true);
			StartCoroutine(waitForMSG(2));
		}

		if (scoreNum % 20 > 0) {
			isPopup = false;
		}

		playTime += Time.deltaTime;



	}

	IEnumerator waitForMSG( float time){
		yield return new WaitForSeconds(time);
		popupMsgObj.SetActive(false);
	}

	/// <summary>
	/// Waits the given delay so the losing block and colours stay visible before the results
	/// appear.
	/// </summary>
	public IEnumerator showGameOver(float time){
		yield return new WaitForSeconds(time);
		print("showGameOver...");

		if(Util.isMultiplayer){
			print("Util.isMultiplayer...");
			MultiplayerData mpData = new MultiplayerData();
			mpData.tag = "GameOver"; //end game event
			mpData.message = scoreNum.ToString();
			// Sends the final score reliably to the other player as a "GameOver" message, as it is
			// never resent once the flag is cleared. Multiplayer rounds skip local scores, best
			// score, leaderboard and ads.
			GPGMultiplayer.sendReliableRealtimeMessage(Util.playerId,Util.ObjectToByteArray(mpData));
			gameOverMultiScreen.SetActive(true);
			updateStat(true);
			Util.isMultiplayer = false;

		}else{

			showPop();

			print("Application.internetReachability..."+Application.internetReachability);
				// Without sign-in or network, the player is asked for a name; otherwise the Play
				// Games name is used directly.
				if(!PlayGameServices.isSignedIn()
				   || Application.internetReachability == NetworkReachability.NotReachable){
					showUserDialog();
					print("no internet");
				}else{
					localScore.aliasName = PlayGameServices.getLocalPlayerInfo().name;
					print("internet...");
				}

				localScore.score = scoreNum;

				// The score is stored before any name is typed; updateUsername sets the alias
				// later and saves again.
				Util.localScores.Add(localScore);

				Util.saveLocalScores(getCurrentLevel());

				if(scoreNum > bestNum){
					bestNum = scoreNum;
					Stat.highScore = scoreNum;
					bestText.text = "Best: "+bestNum;
					updateBest();
				}
				
				// The round score is submitted every time, not only when it beats the best.
				postScore(scoreNum);
				updateStat(false);

				ShowAd();


		}

	}

	/// <summary>
	/// The first game over after the survey flag is clear offers a Pollfish survey if one was
	/// received, or else a full-screen ad. After that only every third game over shows an ad: the
	/// counter goes 1, 2, then 3, which resets it and shows the ad.
	/// </summary>
	void ShowAd(){
		if (!Util.isSurveyDisplayed) {

			if (PollfishEventListener.isSurveyReceived ()) {
				Pollfish.ShowPollfish ();
			}else{
				showFullScreenAd();
			}

			Util.isSurveyDisplayed = true;

		}else{
			Constants.adsCounter++;
			if (Constants.adsCounter == 3) {
				Constants.adsCounter = 0;
				showFullScreenAd();
			}
		}
	}

	private void showFullScreenAd(){
		// A rewarded video is preferred, an interstitial is the fallback, and nothing is shown if
		// neither is ready.
		if(Tapdaq.AdManager.IsVideoReady("default"))
		{
			Tapdaq.AdManager.ShowVideo("default");
		}else{
			if(Tapdaq.AdManager.IsInterstitialReady("default")){
				Tapdaq.AdManager.ShowInterstitial("default");
			}
		}
	}

	void updateBest(){
		if (speed == 0.6f) {
			PlayerPrefs.SetInt ("best_easy", bestNum);
		} else if (speed == 1.2f) {
			PlayerPrefs.SetInt ("best_medium", bestNum);
		} else if (speed == 1.8f) {
			PlayerPrefs.SetInt ("best_hard", bestNum);
		}
	}

	/// <summary>
	/// The parameter receives the round score from showGameOver despite its name.
	/// </summary>
	void postScore(int bestNum){
		if (speed == 0.6f) {
			PlayGameServices.submitScore(Constants.easy_leaderBoard,bestNum,"");
		} else if (speed == 1.2f) {
			PlayGameServices.submitScore(Constants.medium_leaderBoard,bestNum,"");
		} else if (speed == 1.8f) {
			PlayGameServices.submitScore(Constants.hard_leaderBoard,bestNum,"");
		}
	}
	
	public void showPop(){
		gameOverScreen.SetActive(true);
	}

	
	/// <summary>
	/// The method is static so ButtonPlay can hide the start overlay without a GameScene reference.
	/// </summary>
	public static void hidePop(){
		playCollider.enabled = false;
		bgPop.GetComponent<Renderer>().enabled = false;
	}

	public void soundSFX(AudioClip clip){
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}

	private void showUserDialog(){
		userDialog.SetActive(true);
	}

	public void onInputValue(string val){
		userName = val;
	}

	public void onDoneBtn(){
		updateUsername();
	}

	public void onDialogBgPress(){
		// Tapping outside the dialog files the score under "Unknown".
		userName = "Unknown";
		updateUsername();
	}

	private void updateUsername(){
		// An empty name leaves the dialog open and the score unchanged.
		if(userName.Length > 0){
			localScore.aliasName = userName;
			Util.saveLocalScores(getCurrentLevel());
			userDialog.SetActive(false);
		}
	}

	/// <summary>
	/// Multiplayer rounds only count games played; single-player rounds update time totals, last
	/// score and games played, then check achievements. Both cases save the stats for the current
	/// level.
	/// </summary>
	private void updateStat(bool isMultiplayer){
		if(isMultiplayer){

			Stat.totalMultiGamesPlayed++;

		}else{

			if(playTime > Stat.longestPlayTime){
				Stat.longestPlayTime = playTime;
				Stat.setLongestPlayTime(playTime);
			}
			
			Stat.lastPlayTime = playTime;
			Stat.setLastPlayTime(Stat.lastPlayTime);
			
			Stat.totalPlayTime += playTime;
			Stat.setTotalPlayTime(Stat.totalPlayTime);
			
			Stat.averageScore = Stat.getAverageScore();
			
			Stat.lastScore = scoreNum;
			
			Stat.totalGamesPlayed ++;
			Util.unlockAchievements(scoreNum,Stat.totalGamesPlayed,isMultiplayer,instance.getCurrentLevel());
		}
		
		Stat.saveStat(getCurrentLevel());

	}

	public void showAchievementBanner(string achievementName){
		achievementBanner.SetActive(true);
		achNameTxt.text = achievementName;
		StartCoroutine(hideAchievementBanner(3));
	}

	private IEnumerator hideAchievementBanner( float time){
		yield return new WaitForSeconds (time);
		achievementBanner.SetActive(false);
	}

	public enum LEVEL {
		easy,
		medium,
		hard
	};

	/// <summary>
	/// On resuming the app, a player who is not signed in is sent through Play Games authentication
	/// again.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus == false && PlayGameServices.isSignedIn() == false){
			PlayGameServices.authenticate();
		}
	}
}
