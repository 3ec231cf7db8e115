// Stands in for the Play Games plugin's social platform: every call is handed to its client.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private readonly IPlayGamesClient client;
		private readonly PlayGamesLocalUser user;

		/// <summary>
		/// Instance stays null until InitializeInstance runs, so calling Activate first sets
		/// Social.Active to null; the plugin's Instance getter instead makes a default instance
		/// when none exists.
		/// </summary>
		public static PlayGamesPlatform Instance { get; private set; }

		private PlayGamesPlatform(IPlayGamesClient client)
		{
			this.client = client;
			user = new PlayGamesLocalUser(client);
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(configuration));
		}

		public static void Activate()
		{
			UnityEngine.Social.Active = Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			client.ReportProgress(id, progress, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			client.ReportScore(score, board, callback);
		}

		public void ShowAchievementsUI()
		{
			client.ShowAchievementsUI();
		}

		public void LoadUsers(string[] ids, Action<IUserProfile[]> callback)
		{
			client.LoadUsers(ids, callback);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			client.LoadScores(leaderboardId, start, rowCount, collection, timeSpan, callback);
		}

		public void ShowLeaderboardUI(string id)
		{
			client.ShowLeaderboardUI(id);
		}

		private class PlayGamesLocalUser : ILocalUser
		{
			private readonly IPlayGamesClient client;

			public PlayGamesLocalUser(IPlayGamesClient client)
			{
				this.client = client;
			}

			public string id
			{
				get { return client.GetUserId(); }
			}

			public string userName
			{
				get { return client.GetUserDisplayName(); }
			}

			public bool authenticated
			{
				get { return client.IsAuthenticated(); }
			}

			public void Authenticate(Action<bool> callback)
			{
				client.Authenticate(callback);
			}
		}
	}
}
