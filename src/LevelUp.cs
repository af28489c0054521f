/*
 * Converts a win count into a level using the thresholds in levels, then shows the level text and
 * progress bar. When a new count raises the level, it fills the bar and reports the level to the
 * mailing-list service. After 1.5 seconds it bounces the text in, empties the bar and shows
 * progress toward the next level. Otherwise it only updates the text and the bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PlayFab.ClientModels;

public class LevelUp : MonoBehaviour
{
		public int wins;
		public int level;
		public Text playerLevel;
		public ProgressBar playerProgressBar;
		public List<int> levels;
		public ParticleSystem particles;
		public AudioSource audioSrc;
		
		private AbstractGoTween tween;

		public LevelUp() {}
		
		public void SetWins(int w){
				wins = w;
				
				UpdateLevel();
		}
		
		public void UpdateLevel(){
				// GetPlayerLevel overwrites level itself, so the old value must be saved before
				// the call.
				int oldLevel = level;
				level = GetPlayerLevel();
				
				if(oldLevel < level){
						MailChimpManager.GetInstance().UpdateField(
								PlayFabManager.GetInstance().playerEmail,
								"LEVEL",
								level.ToString() );
						
						playerProgressBar.SetProgress(1);
						
						StartCoroutine("PopLevel");
				}else{
					AnimLevel();
				}
		}
		
		/// <summary>
		/// levels[i] holds the wins needed for level i. At the top level the bar is full.
		/// </summary>
		public float GetLevelProgress(){
				// With levels {0, 3, 10} and 5 wins the level is 1, so progress is (5-3)/(10-3),
				// about 0.29.
				int end = 0;
				if(level+1 < levels.Count){
						end = levels[level+1];
				}else{
						return 1f;
				}
				
				int start = levels[level];
				
				return (float)(wins-start)/(float)(end-start);
		}
		
		public IEnumerator PopLevel(){
				
				yield return new WaitForSeconds(1.5f);
				
				if(tween != null){
						tween.destroy();
				}
				
				// Go.from animates from zero scale back to the text's current scale.
				tween = Go.from(playerLevel.transform, 0.5f, new GoTweenConfig()
						.scale(Vector3.zero, false)
						.setEaseType(GoEaseType.BounceOut)
						);
				
				particles.Play();
				playerProgressBar.ResetProgress ();
				AnimLevel();
				audioSrc.Play();
		}
		
		public void AnimLevel(){
				playerLevel.text = "Level " + level.ToString();
				playerProgressBar.SetProgress(GetLevelProgress());
		}
		
		public int GetPlayerLevel(){
				level = 0;
				int i = 0;
				foreach(int l in levels){
						// Entry 0 is skipped as level 0's start. Each later threshold that has
						// been reached adds a level, and the first unreached one ends the count.
						if(i > 0){
								if(wins >= l){
										level ++;
								}else{
										return level;
								}
						}
						
						i ++;
				}
				
				return level;
		}
		
		public void StopAnim(){
				audioSrc.Stop();
				particles.Stop();
				// Stopping by name works because PopLevel was started by name.
				StopCoroutine("PopLevel");
		}
}
