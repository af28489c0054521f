/*
 * Plays the end-of-game card. It scales and rotates the content in, shows a win or loss card with
 * particles and sound, and holds it for two seconds. It then animates the card out and returns to
 * the player screen while crediting the result. The steps chain through tween completion
 * callbacks, running Pop, then PopComplete, then PopOut, then PopEnd.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour
{
		private static GameOverController instance;

		public Text title;
		public Text description;
		public Text score;
		public Text label;
		public RawImage card;
		public Texture2D textureWin;
		public Texture2D textureLost;

		public Transform content;	
		public AudioSource audioSrc;
		public ParticleSystem particles;
		public Vector3 hiddenScale;
		public Vector3 visibleScale;
		public Vector3 hiddenRot;
		public Vector3 visibleRot;
		
		private int power;
	
		private AbstractGoTween tween;

		public GameOverController ()
		{
		}

		public static GameOverController GetInstance ()
		{
				return instance;
		}

		void Start ()
		{
				instance = this;

				// Start puts the content in its hidden pose so the first Pop grows it from there.
				content.localScale = hiddenScale;
				content.localEulerAngles = hiddenRot;
		}
		
		public void SetScore(int s){
				power = s;
				score.text = s.ToString ();
		}
		
		public void Pop(){
				// An unfinished tween is destroyed first so the old and new tweens do not both
				// drive the same transform.
				if(tween != null){
						tween.destroy ();
				}
		
				tween = Go.to(content, 0.5f, new GoTweenConfig()
						.scale(visibleScale, false)
						.localEulerAngles(visibleRot, false)
						.setEaseType(GoEaseType.BackOut)
						.onComplete(PopComplete));
				
				// The choice reads the score text, so SetScore(0) leads to the loss card, with the
				// score and its label hidden.
				if(score.text == "0"){
						card.texture = textureLost;
						score.gameObject.SetActive (false);
						label.gameObject.SetActive (false);
						description.text = "Oops!\nYou lost this dungeon...";
				}else{
						card.texture = textureWin;
						description.text = "Congratulations!\nYou completed your dungeon!";
						score.gameObject.SetActive (true);
						label.gameObject.SetActive (true);
				}
				
				particles.Play ();
				audioSrc.Play ();
		}
		
		public void PopComplete(AbstractGoTween t){
				StartCoroutine("PopOut");
		}
		
		public IEnumerator PopOut(){
				yield return new WaitForSeconds(2);
		
				if(tween != null){
						tween.destroy ();
				}
		
				tween = Go.to(content, 0.5f, new GoTweenConfig()
						.scale(hiddenScale, false)
						.localEulerAngles(hiddenRot, false)
						.setEaseType(GoEaseType.BackIn)
						.onComplete(PopEnd));
				audioSrc.Play();
				particles.Stop();
		}
		
		public void PopEnd(AbstractGoTween t){
		
				GameController.GetInstance().ShowPlayerScreen();
		
				// Only a positive score adds power and a win; a loss just refreshes the
				// leaderboards.
				if(power > 0){
						GameController.GetInstance().AddPower(power);
						PlayerController.GetInstance().AddWin();
				}else{
						PlayerController.GetInstance().UpdateLeaderboard();
				}
		}
}
