// Stand-in for the Play Games plugin (GooglePlayGames, Com.Google.Android.Gms) and for the Google2u
// namespace: PlayGamesPlatform signs in and keeps scores as the local Social platform does; the other
// types are the empty declarations that the plugin files under src/ name.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : Local {
		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get; private set; }

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) {
			Instance = Instance ?? new PlayGamesPlatform();
		}

		/// <summary>Makes the platform Social.Active.</summary>
		public static PlayGamesPlatform Activate() {
			Instance = Instance ?? new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		internal static void Reset() {
			Instance = null;
		}

		public void SignOut() {
			SignOutUser();
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Debug.Log("Leaderboard " + Board(leaderboardId));
		}
	}

	public class TokenClient {
	}
}

namespace GooglePlayGames.BasicApi {

	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public class PlayerStats {
	}

	public enum CommonStatusCodes {
	}

	public enum ResponseStatus {
	}
}

namespace GooglePlayGames.BasicApi.Events {

	public interface IEvent {
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {

	public class TurnBasedMatch {
	}

	public class Invitation {
	}
}

namespace GooglePlayGames.BasicApi.Nearby {

	public class EndpointDetails {
	}
}

namespace GooglePlayGames.BasicApi.SavedGame {

	public interface ISavedGameMetadata {
	}

	public class SavedGameMetadataUpdate {
	}
}

namespace GooglePlayGames.Native.PInvoke {

	public class PlatformConfiguration {
	}
}

namespace Com.Google.Android.Gms.Common.Api {

	public class Status {
	}

	public class PendingResult<R> {
	}

	public class GoogleApiClient {
	}
}

namespace Com.Google.Android.Gms.Games.Stats {

	public class Stats_LoadPlayerStatsResultObject {
	}

	public class PlayerStats {
	}
}

namespace Google2u {

	/// <summary>Holds the namespace that WorldController names in a using; nothing here is called.</summary>
	public static class Google2uNamespace {
	}
}
