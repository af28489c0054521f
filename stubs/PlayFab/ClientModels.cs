// Stand-in for the PlayFab client SDK's request and result models: only the members the game uses.
using System.Collections.Generic;

namespace PlayFab.ClientModels {

	public class GetPlayerCombinedInfoRequestParams {
		public bool GetUserAccountInfo;
	}

	public class LoginWithPlayFabRequest {
		public string TitleId;
		public string Username;
		public string Password;
		public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
	}

	public class UserTitleInfo {
		public string DisplayName;
	}

	public class UserPrivateAccountInfo {
		public string Email;
	}

	public class UserAccountInfo {
		public string Username;
		public UserTitleInfo TitleInfo;
		public UserPrivateAccountInfo PrivateInfo;
	}

	public class GetPlayerCombinedInfoResultPayload {
		public UserAccountInfo AccountInfo;
	}

	public class LoginResult {
		public string PlayFabId;
		public GetPlayerCombinedInfoResultPayload InfoResultPayload;
	}

	public class RegisterPlayFabUserRequest {
		public string TitleId;
		public string Username;
		public string Email;
		public string Password;
		public string DisplayName;
	}

	public class RegisterPlayFabUserResult {
		public string PlayFabId;
		public string Username;
	}

	public class UpdateUserTitleDisplayNameRequest {
		public string DisplayName;
	}

	public class UpdateUserTitleDisplayNameResult {
		public string DisplayName;
	}

	public class StatisticValue {
		public string StatisticName;
		public int Value;
	}

	public class GetPlayerStatisticsRequest {
		public List<string> StatisticNames;
	}

	public class GetPlayerStatisticsResult {
		public List<StatisticValue> Statistics;
	}

	public class StatisticUpdate {
		public string StatisticName;
		public int Value;
	}

	public class UpdatePlayerStatisticsRequest {
		public List<StatisticUpdate> Statistics;
	}

	public class UpdatePlayerStatisticsResult {
	}

	public class GetLeaderboardAroundPlayerRequest {
		public string StatisticName;
		public int? MaxResultsCount;
	}

	public class PlayerLeaderboardEntry {
		public string DisplayName;
		public int Position;
		public int StatValue;
		public string PlayFabId;
	}

	public class GetLeaderboardAroundPlayerResult {
		public List<PlayerLeaderboardEntry> Leaderboard;
	}
}
