// Stands in for the Play Games client off a device: a local player, with scores and achievements kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class DummyClient : IPlayGamesClient
	{
		private const string LocalId = "local";
		private const string LocalName = "Player";

		private bool authenticated;
		// user id -> user name, for the users who signed in here
		private readonly Dictionary<string, string> users = new Dictionary<string, string>();
		// leaderboard id -> user id -> best score
		private readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		// achievement id -> highest progress in percent
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		/// <summary>
		/// Always signs in and reports success at once, unlike the plugin's own DummyClient, which
		/// reports a failed sign-in and stays unauthenticated.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			users[LocalId] = LocalName;
			callback(true);
		}

		public bool IsAuthenticated()
		{
			return authenticated;
		}

		public string GetUserId()
		{
			return LocalId;
		}

		public string GetUserDisplayName()
		{
			return LocalName;
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (!authenticated)
			{
				callback(false);
				return;
			}
			double known;
			achievements.TryGetValue(achievementId, out known);
			achievements[achievementId] = Math.Max(known, Math.Min(progress, 100.0));
			callback(true);
		}

		/// <summary>
		/// Keeps the local player's best score per board in memory, whereas the plugin's
		/// DummyClient stores nothing and reports failure.
		/// </summary>
		public void ReportScore(long score, string leaderboardId, Action<bool> callback)
		{
			if (!authenticated)
			{
				callback(false);
				return;
			}
			Dictionary<string, long> board;
			if (!boards.TryGetValue(leaderboardId, out board))
			{
				board = new Dictionary<string, long>();
				boards[leaderboardId] = board;
			}
			long best;
			if (!board.TryGetValue(LocalId, out best) || score > best)
			{
				board[LocalId] = score;
			}
			callback(true);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			Score[] ranked = Ranked(leaderboardId);
			int first = 0;
			if (start == LeaderboardStart.PlayerCentered)
			{
				int mine = Array.FindIndex(ranked, s => s.userID == LocalId);
				if (mine < 0)
				{
					ranked = new Score[0];
				}
				else
				{
					first = Math.Max(0, Math.Min(mine - rowCount / 2, ranked.Length - rowCount));
				}
			}
			callback(new LeaderboardScoreData { Scores = ranked.Skip(first).Take(rowCount).ToArray<IScore>() });
		}

		public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
		{
			callback(userIds.Where(users.ContainsKey).Select(id => new User(id, users[id])).ToArray<IUserProfile>());
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("achievements:");
			foreach (KeyValuePair<string, double> a in achievements.OrderBy(a => a.Key, StringComparer.Ordinal))
			{
				Console.WriteLine("  " + a.Key + " " + a.Value.ToString("0.#", CultureInfo.InvariantCulture) + "%");
			}
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Console.WriteLine("leaderboard " + leaderboardId + ":");
			foreach (Score s in Ranked(leaderboardId))
			{
				Console.WriteLine("  " + s.rank + ": " + users[s.userID] + " " + s.value);
			}
		}

		// The board's best scores, highest first, ranked from 1.
		private Score[] Ranked(string leaderboardId)
		{
			Dictionary<string, long> board;
			if (!boards.TryGetValue(leaderboardId, out board))
			{
				return new Score[0];
			}
			return board.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal)
				.Select((p, i) => new Score(p.Key, i + 1, p.Value)).ToArray();
		}

		private class Score : IScore
		{
			public string userID { get; }
			public int rank { get; }
			public long value { get; }

			public Score(string userID, int rank, long value)
			{
				this.userID = userID;
				this.rank = rank;
				this.value = value;
			}
		}

		private class User : IUserProfile
		{
			public string id { get; }
			public string userName { get; }

			public User(string id, string userName)
			{
				this.id = id;
				this.userName = userName;
			}
		}
	}
}
