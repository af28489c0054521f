/*
 * Plays table effects at world positions. The freeze and poison emitters fly from one point to
 * another, and liberate fires in place. Explosions are spawned as copies and kept in a list until
 * Clear destroys them, which StartNewGame does at the start of each game.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleController : MonoBehaviour
{
		public ParticleSystem freeze;
		public ParticleSystem poison;
		public ParticleSystem liberate;
		public GameObject explosion;
		
		private static ParticleController instance;

		private AbstractGoTween freezeTween;
		private AbstractGoTween poisonTween;
		
		private List<GameObject> explosions = new List<GameObject>();

		public ParticleController ()
		{
		}

		public static ParticleController GetInstance ()
		{
				return instance;
		}

		void Start ()
		{
				instance = this;
		}
		
		public void Liberate(Vector3 pos){
				// Depth is forced to 0.1 whatever z the caller passes.
				pos.z = 0.1f;
				liberate.transform.position = pos;
				liberate.Play();
		}
		
		public void Explode(Vector3 pos){
				GameObject o = Instantiate<GameObject>(explosion);
				o.transform.SetParent (this.transform, false);
				o.transform.position = pos;
				
				// Tracked so that Clear can destroy it later.
				explosions.Add (o);
		}

		public void Freeze (Vector3 from, Vector3 to)
		{
				freeze.transform.position = from;
				freeze.Play ();
				freeze.GetComponent<AudioSource> ().Play ();
				
				// Each effect uses one shared emitter, so a new freeze restarts it at from and
				// replaces any flight still running.
				if (freezeTween != null) {
						freezeTween.destroy ();
				}
			
				freezeTween = Go.to (freeze.transform, 0.5f, new GoTweenConfig ()
						.position (to, false)
						.setEaseType (GoEaseType.QuadIn));
		}

		public void Poison (Vector3 from, Vector3 to)
		{
				poison.transform.position = from;
				poison.Play ();
				poison.GetComponent<AudioSource> ().Play ();
				

				if (poisonTween != null) {
						poisonTween.destroy ();
				}
			
				
				// Poison travels for one second, twice the freeze time, and both ease in.
				poisonTween = Go.to (poison.transform, 1f, new GoTweenConfig ()
						.position (to, false)
						.setEaseType (GoEaseType.QuadIn));
		}
		
		public void Clear(){
				foreach(GameObject e in explosions){
						Destroy(e);
				}
				
				explosions.Clear();
		}
}
