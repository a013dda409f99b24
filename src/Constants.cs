/*
 * Holds static configuration shared across scenes: leaderboard and achievement identifiers per
 * difficulty, social SDK settings, the store link used in shares, and an ad counter. All members
 * are static, so the class is never meant to hold per-instance data.
 */
using UnityEngine;

public class Constants {

	/// <summary>
	/// Counts game overs once the first post-game survey or ad has been offered. GameScene.ShowAd
	/// raises it and resets it to 0 on reaching 3, and because it is static it survives scene
	/// reloads.
	/// </summary>
	public static int adsCounter;

	/// <summary>
	/// The constructor does nothing, since every member is static and read through the class name.
	/// </summary>
	public Constants() {
	}

	/// <summary>
	/// GameScene.postScore picks one of these three by the round's speed, so each difficulty
	/// submits to its own board.
	/// </summary>
	public static string easy_leaderBoard = "YOUR_EASY_LEADERBOARD_ID";
	public static string medium_leaderBoard = "YOUR_MEDIUM_LEADERBOARD_ID";
	public static string hard_leaderBoard = "YOUR_HARD_LEADERBOARD_ID";
	
	//easy
	public static string beginner_easy_ach_id = "YOUR_BEGINNER_EASY_ACHIEVEMENT_ID";
	/// <summary>
	/// Achievement identifiers come in matching easy, medium and hard groups, so any new
	/// achievement needs an entry in all three.
	/// </summary>
	public static string intermediate_easy_ach_id = "YOUR_INTERMEDIATE_EASY_ACHIEVEMENT_ID";
	public static string advanced_easy_ach_id = "YOUR_ADVANCED_EASY_ACHIEVEMENT_ID";
	public static string expert_easy_ach_id = "YOUR_EXPERT_EASY_ACHIEVEMENT_ID";
	public static string legend_easy_ach_id = "YOUR_LEGEND_EASY_ACHIEVEMENT_ID";
	
	public static string user_ach_easy_id = "YOUR_USER_EASY_ACHIEVEMENT_ID";
	public static string player_easy_ach_id = "YOUR_PLAYER_EASY_ACHIEVEMENT_ID";
	public static string gamer_easy_ach_id = "YOUR_GAMER_EASY_ACHIEVEMENT_ID";
	public static string entrant_easy_ach_id = "YOUR_ENTRANT_EASY_ACHIEVEMENT_ID";
	public static string participant_easy_ach_id = "YOUR_PARTICIPANT_EASY_ACHIEVEMENT_ID";
	public static string challenger_easy_ach_id = "YOUR_CHALLENGER_EASY_ACHIEVEMENT_ID";
	
	//medium
	public static string beginner_medium_ach_id = "YOUR_BEGINNER_MEDIUM_ACHIEVEMENT_ID";
	public static string intermediate_medium_ach_id = "YOUR_INTERMEDIATE_MEDIUM_ACHIEVEMENT_ID";
	public static string advanced_medium_ach_id = "YOUR_ADVANCED_MEDIUM_ACHIEVEMENT_ID";
	public static string expert_medium_ach_id = "YOUR_EXPERT_MEDIUM_ACHIEVEMENT_ID";
	public static string legend_medium_ach_id = "YOUR_LEGEND_MEDIUM_ACHIEVEMENT_ID";
	
	public static string user_medium_ach_id = "YOUR_USER_MEDIUM_ACHIEVEMENT_ID";
	public static string player_medium_ach_id = "YOUR_PLAYER_MEDIUM_ACHIEVEMENT_ID";
	public static string gamer_medium_ach_id = "YOUR_GAMER_MEDIUM_ACHIEVEMENT_ID";
	public static string entrant_medium_ach_id = "YOUR_ENTRANT_MEDIUM_ACHIEVEMENT_ID";
	public static string participant_medium_ach_id = "YOUR_PARTICIPANT_MEDIUM_ACHIEVEMENT_ID";
	public static string challenger_medium_ach_id = "YOUR_CHALLENGER_MEDIUM_ACHIEVEMENT_ID";
	
	//hard
	public static string beginner_hard_ach_id = "YOUR_BEGINNER_HARD_ACHIEVEMENT_ID";
	public static string intermediate_hard_ach_id = "YOUR_INTERMEDIATE_HARD_ACHIEVEMENT_ID";
	public static string advanced_hard_ach_id = "YOUR_ADVANCED_HARD_ACHIEVEMENT_ID";
	public static string expert_hard_ach_id = "YOUR_EXPERT_HARD_ACHIEVEMENT_ID";
	public static string legend_hard_ach_id = "YOUR_LEGEND_HARD_ACHIEVEMENT_ID";
	
	public static string user_hard_ach_id = "YOUR_USER_HARD_ACHIEVEMENT_ID";
	public static string player_hard_ach_id = "YOUR_PLAYER_HARD_ACHIEVEMENT_ID";
	public static string gamer_hard_ach_id = "YOUR_GAMER_HARD_ACHIEVEMENT_ID";
	public static string entrant_hard_ach_id = "YOUR_ENTRANT_HARD_ACHIEVEMENT_ID";
	public static string participant_hard_ach_id = "YOUR_PARTICIPANT_HARD_ACHIEVEMENT_ID";
	public static string challenger_hard_ach_id = "YOUR_CHALLENGER_HARD_ACHIEVEMENT_ID";
	
	public static string android_fb_id = "YOUR_ANDROID_FACEBOOK_ID";
	public static string ios_fb_id = "YOUR_IOS_FACEBOOK_ID";
	
	/// <summary>
	/// These two values are passed to TwitterAndroid.init in GameScene.Start together with a fixed
	/// callback address.
	/// </summary>
	public static string twitter_api_key = "YOUR_TWITTER_API_KEY";
	public static string twitter_secret_key = "YOUR_TWITTER_SECRET_KEY";
	
	/// <summary>
	/// Used as the shared link in the Facebook share content and appended after a newline to the
	/// posted tweet.
	/// </summary>
	public static string url = "https://play.google.com/store/apps/details?id=com.example.mathtapper";
}
