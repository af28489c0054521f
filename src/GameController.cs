/*
 * Drives the game's screen flow by fading the title, player, table and game-over screens in and
 * out, and logs each page shown to analytics. Other components reach it through the static
 * instance set in Awake. ShowGameOverScreen hands the score to GameOverController, whose closing
 * animation calls back into ShowPlayerScreen and AddPower. AddPower then pushes the new power
 * totals to PlayFab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
		[Header("Config")]
		public string buildStage;
		public float buildVersion;

		[Header("Cameras")] 
		public Camera mainCam;
		public Camera foregroundCam;
		public Camera uiCam;
		public Canvas mainCanvas;
		
		[Header("Screens")] 
		public ScreenController shadeScreen;
		public ScreenController titleScreen;
		public ScreenController playerScreen;
		public ScreenController gameScreen;
		public ScreenController gameOverScreen;
	
		public bool isGameStarted;
		
		public LoginForm loginForm;
		public LoginForm registerForm;
		
		public Text version;

		private static GameController instance;

		public GameController ()
		{
		}

		public static GameController GetInstance ()
		{
				return instance;
		}

		/// <summary>
		/// Set in Awake rather than Start so that the Start methods of other components, such as
		/// AnalyticsController, can already read it.
		/// </summary>
		void Awake ()
		{
				instance = this;
		}

		void Start ()
		{
				StartCoroutine ("DelayedStart");
				version.text = buildStage + " " + buildVersion.ToString ();
		}

		public IEnumerator DelayedStart ()
		{
				yield return new WaitForSeconds (0.5f);
				ShowTitleScreen ();
		}
	
		public void ShowTitleScreen ()
		{
				// On the first call isGameStarted is still false, so ShowLoginForm leaves the
				// register form alone; later calls also fade the register form out.
				ShowLoginForm ();

				HidePlayerScreen ();
				HideGameScreen ();

				titleScreen.FadeIn (0.5f);
				
				isGameStarted = true;
		}

		public void HideTitleScreen ()
		{
				titleScreen.FadeOut ();
		}
	
		public void ShowPlayerScreen ()
		{
				shadeScreen.FadeOut ();
				
				HideTitleScreen ();
				HideGameScreen ();
				HideGameOverScreen ();

				playerScreen.FadeIn ();
				
				AnalyticsController.GetInstance ().TrackPageView ("/Player");
		}
		
		public void ShowRegisterForm(){
				loginForm.FadeOut ();
				registerForm.FadeIn(0.5f);
				
				AnalyticsController.GetInstance ().TrackPageView ("/Register");
		}
		
		public void ShowLoginForm(){
				loginForm.FadeIn(0.5f);
				AnalyticsController.GetInstance ().TrackPageView ("/Login");
				
				if(isGameStarted){
						registerForm.FadeOut ();
				}
		}

		public void HidePlayerScreen ()
		{
				playerScreen.FadeOut ();
		}

		public void ShowGameScreen ()
		{
				HideTitleScreen ();
				HidePlayerScreen ();

				gameScreen.GetComponent<TableController> ().StartNewGame ();
				gameScreen.FadeIn (0.5f);

				PlayerController.GetInstance ().gage.StopAnim ();
				
				AnalyticsController.GetInstance ().TrackPageView ("/Table");
		}

		public void HideGameOverScreen ()
		{
				gameOverScreen.FadeOut ();
		}

		public void ShowGameOverScreen (int power)
		{
				// SetScore must come before Pop, because Pop picks the win or loss card from the
				// score text.
				GameOverController.GetInstance ().SetScore (power);
				GameOverController.GetInstance ().Pop ();

				HideGameScreen ();
				gameOverScreen.FadeIn ();
				
				// A power of 0 counts as a lost game, matching TableController, which zeroes the
				// main player's power when that player loses.
				if(power == 0){
						AnalyticsController.GetInstance ().TrackPageView ("/GameOver/Lost");
				}else{
						AnalyticsController.GetInstance ().TrackPageView ("/GameOver/Win");
				}
		}

		public void HideGameScreen ()
		{
				gameScreen.FadeOut ();
		}

		public void QuitTable ()
		{
				TableController.GetInstance ().AbortGame ();
		}
	
		public void QuitGame()
		{
				Application.Quit();
		}
		
		/// <summary>
		/// Both totals are built from the local values and applied locally before the server call,
		/// so the gauge updates at once. For example, power 450 plus 120 sets 570 locally and sends
		/// Power 570 with the matching weekly total. On success the leaderboards reload; on error
		/// the message is only logged.
		/// </summary>
		public void AddPower(int power){
				int total = PlayerController.GetInstance().power + power;
				PlayerController.GetInstance().SetPower(total);
				
				int weekly = PlayerController.GetInstance().weeklyPower + power;
				PlayerController.GetInstance().SetWeeklyPower (weekly);
				
				Dictionary<string, int> stats = new Dictionary<string, int>();
				stats.Add ("Power", total);
				stats.Add ("WeeklyPower", weekly);
				
				PlayFabManager.GetInstance().UpdateStats(
						stats, 
						new PlayFabStatUpdateCallback(OnPowerSuccess), 
						new PlayFabErrorCallback(OnPlayFabError));
		}
		
		public void OnPowerSuccess(Dictionary<string, int> s){
				PlayerController.GetInstance().UpdateLeaderboard();
		}
		
		public void OnPlayFabError(string msg){
				Debug.LogError(msg);
		}
		
		public void OpenWebsite(string u){
				Application.OpenURL(u);
		}
}
