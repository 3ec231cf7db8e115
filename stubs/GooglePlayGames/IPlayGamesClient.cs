// Stands in for the Play Games plugin's client interface: what the platform hands its calls to.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		bool IsAuthenticated();
		string GetUserId();
		string GetUserDisplayName();
		void ReportProgress(string achievementId, double progress, Action<bool> callback);
		void ReportScore(long score, string leaderboardId, Action<bool> callback);
		void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback);
		void LoadUsers(string[] userIds, Action<IUserProfile[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI(string leaderboardId);
	}
}
