using System.ComponentModel;

/// <summary>
/// One leaderboard per chapter; the description is the leaderboard id in the game service.
/// </summary>
public enum LeaderboardId
{
	[Description("leaderboard_chapter_1")]
	Chapter1,
	[Description("leaderboard_chapter_2")]
	Chapter2,
	[Description("leaderboard_chapter_3")]
	Chapter3
}
