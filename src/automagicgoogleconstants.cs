/// <summary>
/// Holds achievement and leaderboard identifier strings for the game service, one per achievement
/// and one per leaderboard tier. Because they are const fields, each value is compiled into its
/// callers, so a changed value takes effect only once those callers are rebuilt.
/// </summary>
public static class automagicgoogleconstants
{
	public const string achievement_fast_chess = "YOUR_ACHIEVEMENT_FAST_CHESS_ID";
	public const string achievement_medium_chess = "YOUR_ACHIEVEMENT_MEDIUM_CHESS_ID";
	public const string achievement_welcome_in_master_chess = "YOUR_ACHIEVEMENT_WELCOME_ID";
	public const string leaderboard_advanced_leaderboard = "YOUR_LEADERBOARD_ADVANCED_ID";
	public const string achievement_master_chess = "YOUR_ACHIEVEMENT_MASTER_CHESS_ID";
	public const string leaderboard_intermediate_leaderboard = "YOUR_LEADERBOARD_INTERMEDIATE_ID";
	public const string achievement_easy_chess = "YOUR_ACHIEVEMENT_EASY_CHESS_ID";
	public const string leaderboard_beginner_leaderboard = "YOUR_LEADERBOARD_BEGINNER_ID";
	public const string achievement_hard_chess = "YOUR_ACHIEVEMENT_HARD_CHESS_ID";
}
