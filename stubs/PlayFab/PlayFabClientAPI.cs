// Stand-in for the PlayFab client SDK and its backend: calls are answered at once from players kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab {

	public static class PlayFabSettings {
		public static string TitleId;
	}

	public class PlayFabError {
		public string ErrorMessage;
	}

	public static class PlayFabClientAPI {

		class Player {
			public string Id, Username, Email, Password, DisplayName;
			public Dictionary<string, int> Stats = new Dictionary<string, int>();
		}

		// Kept in registration order, which breaks leaderboard ties.
		static List<Player> players = new List<Player>();
		static Player current;

		/// <summary>Forgets every player and logs out.</summary>
		public static void Reset() {
			players.Clear();
			current = null;
		}

		static bool Fail(Action<PlayFabError> errorCallback, string message) {
			if (errorCallback != null) errorCallback(new PlayFabError { ErrorMessage = message });
			return false;
		}

		static bool LoggedIn(Action<PlayFabError> errorCallback) {
			return current != null || Fail(errorCallback, "Not logged in");
		}

		/// <summary>
		/// The request's TitleId and InfoRequestParameters are ignored, and the account info comes
		/// back filled in whether or not it was asked for.
		/// </summary>
		public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			Player p = players.Find(x => x.Username == request.Username);
			if (p == null) { Fail(errorCallback, "User not found"); return; }
			if (p.Password != request.Password) { Fail(errorCallback, "Invalid username or password"); return; }
			current = p;
			var info = new UserAccountInfo {
				Username = p.Username,
				TitleInfo = new UserTitleInfo { DisplayName = p.DisplayName },
				PrivateInfo = new UserPrivateAccountInfo { Email = p.Email }
			};
			resultCallback(new LoginResult { PlayFabId = p.Id, InfoResultPayload = new GetPlayerCombinedInfoResultPayload { AccountInfo = info } });
		}

		public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			// Only an empty username or password is refused here; the PlayFab service also
			// enforces length limits on both.
			if (string.IsNullOrEmpty(request.Username)) { Fail(errorCallback, "Invalid username"); return; }
			if (string.IsNullOrEmpty(request.Password)) { Fail(errorCallback, "Invalid password"); return; }
			if (players.Exists(x => x.Username == request.Username)) { Fail(errorCallback, "Username not available"); return; }
			current = new Player { Id = (players.Count + 1).ToString("X16"), Username = request.Username, Email = request.Email, Password = request.Password, DisplayName = request.DisplayName };
			players.Add(current);
			resultCallback(new RegisterPlayFabUserResult { PlayFabId = current.Id, Username = current.Username });
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			if (!LoggedIn(errorCallback)) return;
			current.DisplayName = request.DisplayName;
			resultCallback(new UpdateUserTitleDisplayNameResult { DisplayName = current.DisplayName });
		}

		public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			if (!LoggedIn(errorCallback)) return;
			var list = new List<StatisticValue>();
			foreach (KeyValuePair<string, int> s in current.Stats) {
				if (request.StatisticNames == null || request.StatisticNames.Contains(s.Key)) {
					list.Add(new StatisticValue { StatisticName = s.Key, Value = s.Value });
				}
			}
			resultCallback(new GetPlayerStatisticsResult { Statistics = list });
		}

		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			if (!LoggedIn(errorCallback)) return;
			foreach (StatisticUpdate s in request.Statistics) {
				// Each value simply replaces the stored one, whatever aggregation method the
				// statistic has on the PlayFab service.
				current.Stats[s.StatisticName] = s.Value;
			}
			resultCallback(new UpdatePlayerStatisticsResult());
		}

		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) {
			if (!LoggedIn(errorCallback)) return;
			string stat = request.StatisticName;
			// OrderByDescending is stable, so ties keep registration order.
			List<Player> ranked = players.Where(p => p.Stats.ContainsKey(stat)).OrderByDescending(p => p.Stats[stat]).ToList();
			int max = request.MaxResultsCount ?? 10;
			int start = 0;
			int me = ranked.IndexOf(current);
			if (me >= 0) start = Math.Max(0, Math.Min(me - max / 2, ranked.Count - max));
			var board = new List<PlayerLeaderboardEntry>();
			for (int i = start; i < ranked.Count && i < start + max; i++) {
				Player p = ranked[i];
				board.Add(new PlayerLeaderboardEntry { DisplayName = p.DisplayName, Position = i, StatValue = p.Stats[stat], PlayFabId = p.Id });
			}
			resultCallback(new GetLeaderboardAroundPlayerResult { Leaderboard = board });
		}
	}
}
