// Stands in for the Play Games plugin's basic API types: leaderboard requests and results.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		TopScores,
		PlayerCentered
	}

	public enum LeaderboardCollection
	{
		Public,
		Social
	}

	public enum LeaderboardTimeSpan
	{
		Daily,
		Weekly,
		AllTime
	}

	public class LeaderboardScoreData
	{
		public IScore[] Scores { get; internal set; }
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
}
