using UnityEngine;

/// <summary>
/// The player's statistics. Scores and game counts are kept per level; the play times, set without a
/// level, are kept once for all levels.
/// </summary>
public class Stat {

	public static int highScore;
	public static int lastScore;
	public static int totalGamesPlayed;
	public static int totalMultiGamesPlayed;
	public static float averageScore;
	public static float longestPlayTime;
	public static float lastPlayTime;
	public static float totalPlayTime;

	public static void loadStat(string level){
		highScore = PlayerPrefs.GetInt("highScore_"+level,0);
		lastScore = PlayerPrefs.GetInt("lastScore_"+level,0);
		averageScore = PlayerPrefs.GetFloat("averageScore_"+level,0);
		totalGamesPlayed = PlayerPrefs.GetInt("totalGamesPlayed_"+level,0);
		totalMultiGamesPlayed = PlayerPrefs.GetInt("totalMultiGamesPlayed_"+level,0);
		longestPlayTime = PlayerPrefs.GetFloat("longestPlayTime",0);
		lastPlayTime = PlayerPrefs.GetFloat("lastPlayTime",0);
		totalPlayTime = PlayerPrefs.GetFloat("totalPlayTime",0);
	}

	public static void saveStat(string level){
		PlayerPrefs.SetInt("highScore_"+level,highScore);
		PlayerPrefs.SetInt("lastScore_"+level,lastScore);
		PlayerPrefs.SetFloat("averageScore_"+level,averageScore);
		PlayerPrefs.SetInt("totalGamesPlayed_"+level,totalGamesPlayed);
		PlayerPrefs.SetInt("totalMultiGamesPlayed_"+level,totalMultiGamesPlayed);
		PlayerPrefs.Save();
	}

	public static void setLongestPlayTime(float time){
		PlayerPrefs.SetFloat("longestPlayTime",time);
	}

	public static void setLastPlayTime(float time){
		PlayerPrefs.SetFloat("lastPlayTime",time);
	}

	public static void setTotalPlayTime(float time){
		PlayerPrefs.SetFloat("totalPlayTime",time);
	}

	/// <summary>
	/// The average over all games of the level with the one just ended, which GameScene asks for
	/// before it counts that game in totalGamesPlayed.
	/// </summary>
	public static float getAverageScore(){
		return (averageScore*totalGamesPlayed + GameScene.scoreNum) / (totalGamesPlayed+1);
	}
}
