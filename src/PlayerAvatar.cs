/*
 * Pops the avatar in and out by scaling between hiddenScale and visibleScale, with smoke playing
 * only while it is shown; the avatar starts hidden.
 */
using UnityEngine;

public class PlayerAvatar : MonoBehaviour
{
		public Vector3 hiddenScale;
		public Vector3 visibleScale;
		public ParticleSystem smoke;
		
		private AbstractGoTween tween;

		public PlayerAvatar() {}
		void Start ()
		{
				transform.localScale = hiddenScale;
		}
		
		public void ShowAvatar(){
				// Destroying the running tween lets a hide interrupt a show halfway through, and
				// the reverse.
				if(tween != null){
						tween.destroy();
				}
				
				tween = Go.to(transform, 0.5f, new GoTweenConfig()
						.scale(visibleScale, false)
						.setEaseType(GoEaseType.BackOut));
				
				smoke.Play ();
		}
		
		public void HideAvatar(){
				if(tween != null){
						tween.destroy();
				}
				
				tween = Go.to(transform, 0.5f, new GoTweenConfig()
						.scale(hiddenScale, false)
						.setEaseType(GoEaseType.BackIn));
				
				smoke.Stop ();
		}
}
