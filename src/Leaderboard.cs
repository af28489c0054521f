/*
 * Shows one PlayFab leaderboard for the stat in statName. UpdateLeaders fades the panel out and
 * requests the entries. The load callback destroys the old rows, builds one row object per entry
 * and fades the panel back in. Rows are kept in a list so that the next load can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;

public class Leaderboard : MonoBehaviour {

	public string statName;
	public GameObject rowObj;
	public List<LeaderboardRow> rows = new List<LeaderboardRow>();
	
	private CanvasGroup grp;
	private AbstractGoTween tween;

	public Leaderboard() {}

	void Start () {
		grp = GetComponent<CanvasGroup>();
	}

	public void OnLeaderboardLoaded(List<PlayerLeaderboardEntry> leaders){
		ClearLeaderboard();
	
		foreach(PlayerLeaderboardEntry player in leaders){
			GameObject row = Instantiate<GameObject>(rowObj);
			row.transform.SetParent(this.transform, false);
			
			LeaderboardRow script = row.GetComponent<LeaderboardRow>();
			script.player.text = player.DisplayName;
			// Position is zero-based, so position 0 is shown as rank 1.
			script.rank.text = (player.Position+1).ToString();
			script.power.text = player.StatValue.ToString();
			
			if(player.DisplayName == PlayFabManager.GetInstance().displayName){
					script.HighlightRow ();
			}else{
					script.UnlightRow ();
			}
			
			rows.Add(script);
		}
		
		FadeIn ();
	}

	public void OnLeaderboardError(string msg){
		Debug.LogError(msg);
	}

	public void ClearLeaderboard(){
		foreach(LeaderboardRow row in rows){
			Destroy(row.gameObject);
		}
		
		rows.Clear();
	}
	
	public void UpdateLeaders(){
			FadeOut ();
			
			PlayFabManager.GetInstance().GetLeaderboard(
					statName, 
					new PlayFabLeaderboardCallback(OnLeaderboardLoaded),
					new PlayFabErrorCallback(OnLeaderboardError));
	}
	
	public void FadeIn(){
			// Destroying the running fade first stops a slow fade-out from overriding this fade-in
			// when the entries arrive quickly.
			if(tween != null){
					tween.destroy();
			}
			
			tween = Go.to(grp, 0.5f, new GoTweenConfig()
					.floatProp("alpha", 1f, false)); 
	}
	
	public void FadeOut(){
			if(tween != null){
					tween.destroy();
			}
			
			tween = Go.to(grp, 0.2f, new GoTweenConfig()
					.floatProp("alpha", 0f, false));
	}
}
