/*
 * Holds the player's power, weekly power and wins for the player screen, and syncs them with
 * PlayFab. GetStats loads the three stats, AddWin writes the next win count, and SetCharacterName
 * saves the display name before the player screen is shown. Power drives the gauge and wins go to
 * LevelUp. UpdateLeaderboard refreshes both leaderboards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerController: MonoBehaviour
{
		public Text playerName;
		public InputField characterName;
		
		public ScreenController characterScreen;
		public ScreenController playerScreen;
		
		public Leaderboard globalLeaders;
		public Leaderboard weeklyLeaders;
		
		public int power;
		public int weeklyPower;
		
		public PowerGage gage;
		
		public LevelUp levelUp;
		public int level;
		
		public Carousel carousel;
		
		private static PlayerController instance;

		public PlayerController ()
		{
		}

		public static PlayerController GetInstance ()
		{
				return instance;
		}

		void Start ()
		{
				instance = this;
		}
		
		void Update(){
				// Polled every frame so the label follows the display name whenever it changes;
				// the text is reassigned only when it differs.
				if(playerName.text != PlayFabManager.GetInstance().displayName){
						playerName.text = PlayFabManager.GetInstance().displayName;
				}
		}
		
		public void GetStats(){
				List<string> stats = new List<string>();
				stats.Add("Power");
				stats.Add("WeeklyPower");
				stats.Add("Wins");
				
				PlayFabManager.GetInstance().GetStats(stats, new PlayFabStatCallback(OnStatsSuccess), new PlayFabErrorCallback(OnError));
		}
		
		public void UpdateLeaderboard(){
				globalLeaders.UpdateLeaders();
				weeklyLeaders.UpdateLeaders();
		}
		
		public void ShowCharacterSelection(){
				characterScreen.FadeIn(0);
		}
		
		public void ShowPlayer(){
				playerScreen.FadeIn(0);
				
				carousel.ShowItem(0);
		}
		
		public void HidePlayer(){
				playerScreen.FadeOut(0);
		}
		
		public void SetCharacterName(string name){
				// An empty or null name is ignored and no request is sent.
				if(!string.IsNullOrEmpty(name)){
						PlayFabManager.GetInstance().SaveDisplayName(name, 
								new PlayFabNameCallback(OnSuccess), 
								new PlayFabErrorCallback(OnError));
				}
		}
		
		public void OnStatsSuccess(Dictionary<string, int> stats){
				
				// Keys are matched one by one, so a stat missing from the reply keeps its current
				// value.
				foreach(KeyValuePair<string, int> stat in stats){
						if(stat.Key == "Power"){
								SetPower(stat.Value);
						}
						
						if(stat.Key == "WeeklyPower"){
								SetWeeklyPower(stat.Value);
						}
						
						if(stat.Key == "Wins"){
								SetWins(stat.Value);
						}
				}
		}
		
		public void SetPower(int p){
				power = p;
				
				// The gauge spans the 200-point band that contains power, found by integer
				// division: 450 gives min 400 and max 600.
				int min = 200 * (power/200);
				int max = min + 200;
				
				gage.min = min;
				gage.max = max;
				gage.SetValue(power);
		}
		
		public void SetWeeklyPower(int p){
				weeklyPower = p;
		}
		
		public void AddWin(){
				Dictionary<string, int> stats = new Dictionary<string, int> ();
				// The new count is the wins LevelUp already holds plus one. The local level
				// changes only once the server confirms, through OnUpdateWinsSuccess.
				stats.Add ("Wins", levelUp.wins+1);
				
				PlayFabManager.GetInstance ().UpdateStats (stats, 
						new PlayFabStatUpdateCallback (OnUpdateWinsSuccess), 
						new PlayFabErrorCallback (OnError));
		}
		
		public void SetWins(int w){
				levelUp.SetWins(w);
		}
		
		public void OnUpdateWinsSuccess(Dictionary<string, int> s){
				levelUp.SetWins(s["Wins"]);
		}
		
		public void OnSuccess(string name){
				ShowPlayer ();
		}
		
		public void OnError(string msg){
				Debug.LogError(msg);
		}
}
