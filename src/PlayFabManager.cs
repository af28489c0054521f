/*
 * Wraps PlayFab client calls for login, registration, display name, statistics and leaderboard,
 * and keeps the signed-in account's id, names and email in public fields. Start stores the
 * singleton and sets the global title id, so it must run before any request is made. Each request
 * method builds a PlayFab request and issues it; on completion it copies the relevant result data
 * into the fields and then calls the optional success or error delegate. Error delegates receive
 * only the error message text, never the full error object.
 */
using PlayFab;
using System.Collections.Generic;
using UnityEngine;

public delegate void PlayFabLoginCallback(string playFabId, string userName, string displayName);
public delegate void PlayFabErrorCallback(string message);
public delegate void PlayFabNameCallback(string displayName);
public delegate void PlayFabStatCallback(Dictionary<string, int> stats);
public delegate void PlayFabStatUpdateCallback(Dictionary<string, int> stats);
public delegate void PlayFabLeaderboardCallback(List<PlayFab.ClientModels.PlayerLeaderboardEntry> leaders);

public class PlayFabManager : MonoBehaviour
{
    public string titleId;
    public string publisherId;
    public string playFabId;
    public string userName;
    public string displayName;
    public string playerEmail;

    /// <summary>
    /// Set in Start; GetInstance returns null until then.
    /// </summary>
    private static PlayFabManager instance;

    public static PlayFabManager GetInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;

        PlayFab.PlayFabSettings.TitleId = titleId;
    }

	public void Login(string username, string password, PlayFabLoginCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        // GetUserAccountInfo is requested so that the result's InfoResultPayload carries the
        // account info read below for username, display name and email.
        var request = new PlayFab.ClientModels.LoginWithPlayFabRequest { TitleId = titleId, Username = username, Password = password, InfoRequestParameters = new PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams { GetUserAccountInfo = true } };
        PlayFabClientAPI.LoginWithPlayFab(request,
            result =>
            {
                playFabId = result.PlayFabId;
                userName = result.InfoResultPayload.AccountInfo.Username;
                displayName = result.InfoResultPayload.AccountInfo.TitleInfo.DisplayName;
                playerEmail = result.InfoResultPayload.AccountInfo.PrivateInfo.Email;
                if (onSuccess != null) onSuccess(playFabId, userName, displayName);
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }

    public void Register(string username, string email, string password, PlayFabLoginCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        // The username doubles as the initial display name.
        var request = new PlayFab.ClientModels.RegisterPlayFabUserRequest { TitleId = titleId, Username = username, Email = email, Password = password, DisplayName = username };
        PlayFabClientAPI.RegisterPlayFabUser(request,
            result =>
            {
                // The email is stored from the argument, because only the id and username are read
                // back from the registration result.
                playFabId = result.PlayFabId;
                userName = result.Username;
                displayName = result.Username;
                playerEmail = email;
                if (onSuccess != null) onSuccess(playFabId, userName, displayName);

                // Mailing-list registration runs after the success callback returns, using the
                // argument email and the username returned by PlayFab.
                MailChimpManager.GetInstance().RegisterWithService(email, userName);
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }

    public void SaveDisplayName(string name, PlayFabNameCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        var request = new PlayFab.ClientModels.UpdateUserTitleDisplayNameRequest { DisplayName = name };
        PlayFabClientAPI.UpdateUserTitleDisplayName(request,
            result =>
            {
                // Stores the name PlayFab echoes back rather than the argument.
                displayName = result.DisplayName;
                if (onSuccess != null) onSuccess(displayName);
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }

    public void GetStats(List<string> names, PlayFabStatCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        var request = new PlayFab.ClientModels.GetPlayerStatisticsRequest { StatisticNames = names };
        PlayFabClientAPI.GetPlayerStatistics(request,
            result =>
            {
                // The dictionary is only built when a success listener exists; Add throws if the
                // result lists the same statistic name twice.
                if (onSuccess != null)
                {
                    Dictionary<string, int> list = new Dictionary<string, int>();
                    foreach (PlayFab.ClientModels.StatisticValue stat in result.Statistics)
                    {
                        list.Add(stat.StatisticName, stat.Value);
                    }
                    onSuccess(list);
                }
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }

    public void UpdateStats(Dictionary<string, int> statsList, PlayFabStatUpdateCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        // Each dictionary entry becomes one StatisticUpdate; an empty dictionary sends an empty
        // list.
        List<PlayFab.ClientModels.StatisticUpdate> list = new List<PlayFab.ClientModels.StatisticUpdate>();
        foreach (KeyValuePair<string, int> stat in statsList)
        {
            PlayFab.ClientModels.StatisticUpdate update = new PlayFab.ClientModels.StatisticUpdate();
            update.StatisticName = stat.Key;
            update.Value = stat.Value;
            list.Add(update);
        }
        var request = new PlayFab.ClientModels.UpdatePlayerStatisticsRequest { Statistics = list };
        PlayFabClientAPI.UpdatePlayerStatistics(request,
            result =>
            {
                // The callback gets back the same dictionary that was sent, not values read from
                // the server.
                if (onSuccess != null) onSuccess(statsList);
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }

    public void GetLeaderboard(string stat = "Power", PlayFabLeaderboardCallback onSuccess = null, PlayFabErrorCallback onError = null)
    {
        // Asks for at most five entries around the current player on the given statistic, which
        // defaults to Power.
        var request = new PlayFab.ClientModels.GetLeaderboardAroundPlayerRequest { StatisticName = stat, MaxResultsCount = 5 };
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request,
            result =>
            {
                if (onSuccess != null) onSuccess(result.Leaderboard);
            },
            error =>
            {
                if (onError != null) onError(error.ErrorMessage);
            },
            null
        );
    }
}
