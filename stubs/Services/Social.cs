// Stand-in for the sign-in and leaderboard service behind UnityEngine.Social
// (UnityEngine.SocialPlatforms, and the Game Center namespace): Authenticate signs a local user in and
// calls back true; ReportScore keeps the best score per board id in memory; ShowLeaderboardUI writes
// the boards to the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Social {
		public static ISocialPlatform Active = new Local();

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser {
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}

	public class Local : ISocialPlatform {
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public ILocalUser localUser {
			get { return user; }
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
			callback(true);
		}

		public void ShowLeaderboardUI() {
			Debug.Log("Leaderboards: " + (scores.Count == 0 ? "none" : string.Join(", ", scores.Keys.Select(Board))));
		}

		protected void SignOutUser() {
			user.authenticated = false;
		}

		protected string Board(string board) {
			return board + " " + (scores.TryGetValue(board, out long best) ? best.ToString() : "no score");
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {

	/// <summary>Game Center is reached through Social.Active; nothing here is called.</summary>
	public class GameCenterPlatform : Local {
	}
}
