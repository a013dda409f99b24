/*
 * Keeps, for each of the three levels, eleven achievement ids in one fixed order that is shared
 * with the display names in name, and for each level eleven unlocked flags, all false at start.
 */
using System.Collections.Generic;

/// <summary>
/// The achievements of each level, in the order Util.unlockAchievements indexes them: 0-4 for 50 to
/// 250 points, 5-7 for 10, 100 and 1000 games, 8-10 for 30, 60 and 90 multiplayer games.
/// </summary>
public class Achievements {

	/// <summary>
	/// The same index in identifiers_easy, identifiers_medium, identifiers_hard and name is one
	/// achievement, so all four arrays must keep this order and the length of eleven.
	/// </summary>
	public static string[] identifiers_easy = {
		Constants.beginner_easy_ach_id, Constants.intermediate_easy_ach_id, Constants.advanced_easy_ach_id,
		Constants.expert_easy_ach_id, Constants.legend_easy_ach_id,
		Constants.user_ach_easy_id, Constants.player_easy_ach_id, Constants.gamer_easy_ach_id,
		Constants.entrant_easy_ach_id, Constants.participant_easy_ach_id, Constants.challenger_easy_ach_id
	};

	public static string[] identifiers_medium = {
		Constants.beginner_medium_ach_id, Constants.intermediate_medium_ach_id, Constants.advanced_medium_ach_id,
		Constants.expert_medium_ach_id, Constants.legend_medium_ach_id,
		Constants.user_medium_ach_id, Constants.player_medium_ach_id, Constants.gamer_medium_ach_id,
		Constants.entrant_medium_ach_id, Constants.participant_medium_ach_id, Constants.challenger_medium_ach_id
	};

	public static string[] identifiers_hard = {
		Constants.beginner_hard_ach_id, Constants.intermediate_hard_ach_id, Constants.advanced_hard_ach_id,
		Constants.expert_hard_ach_id, Constants.legend_hard_ach_id,
		Constants.user_hard_ach_id, Constants.player_hard_ach_id, Constants.gamer_hard_ach_id,
		Constants.entrant_hard_ach_id, Constants.participant_hard_ach_id, Constants.challenger_hard_ach_id
	};

	public static string[] name = {
		"Beginner", "Intermediate", "Advanced", "Expert", "Legend",
		"User", "Player", "Gamer",
		"Entrant", "Participant", "Challenger"
	};

	// Flipped by Util.reportAchievement, so each one is reported once a run.
	public static List<bool> unlocked_easy = new List<bool>(new bool[11]);
	/// <summary>
	/// Each list wraps its own fresh array, so flipping a flag for one level never changes the
	/// flags of another.
	/// </summary>
	public static List<bool> unlocked_medium = new List<bool>(new bool[11]);
	public static List<bool> unlocked_hard = new List<bool>(new bool[11]);
}
