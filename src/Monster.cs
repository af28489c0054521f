/*
 * Shows a monster as a UI image that stays faded until marked ready, and that shakes with sound,
 * particles and a punch-scale tween when teased or killed. Tease and Kill both run Shake after the
 * given delay and then schedule a follow-up. One second later a tease credits the current player.
 * Half a second later a kill swaps in the dead texture, explodes particles and credits a kill.
 * Reset restores the faded thumbnail.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Monster : MonoBehaviour {

	public string title;
	public int power;
	public ParticleSystem particles;
	public Texture2D mainTexture;
	public Texture2D thumbTexture;
	public Texture2D deadTexture;
	public Color colorFaded;
	public Color colorReady;
	public bool isDead;
	public bool isReady;
	public RawImage img;
	public AudioSource audioSrc;
	public AudioClip audioShake;
	public AudioClip audioDestroy;
	public bool isMine;

	/// <summary>
	/// Keeps the running shake tween so that a new shake destroys it rather than stacking scale
	/// animations.
	/// </summary>
	AbstractGoTween tween;

	// Use this for initialization
	void Start () {
		audioSrc = GetComponent<AudioSource> ();
		if (img == null) {
			img = GetComponent<RawImage> ();
		}
		if (thumbTexture == null) {
			// Falls back to the image's starting texture so that Reset can restore it later.
			thumbTexture = img.texture as Texture2D;
		}
		if(!isReady) { 
			img.color = colorFaded; 
		}
	}
	
	public void Reset () {
		isDead = false;
		isReady = false;
		img.texture = thumbTexture;
		img.color = colorFaded;
	}

	public void SetReady() {
		isReady = true;
		img.color = colorReady;

	}
	public void Tease(float delay = 0) {
		StartCoroutine (Shake (delay));
		StartCoroutine (TeaseEnd (delay+1));
	}
	
	public void Kill(float delay = 0) {
		StartCoroutine (Shake (delay));
		// Death lands 0.5 s after the shake starts: with delay 2, the shake plays at 2 s and the
		// kill happens at 2.5 s.
		StartCoroutine (DelayedKill (delay+0.5f));
	}

	public IEnumerator Shake(float delay = 0) {
		yield return new WaitForSeconds(delay);

		if (audioSrc != null) {
			audioSrc.clip = audioShake;
			audioSrc.Play ();
		}

		if (tween != null) {
			tween.destroy ();
		}

		tween = Go.from (transform, 0.5f, new GoTweenConfig().scale(new Vector3(1.2f, 1.2f, 1.2f), false).setEaseType(GoEaseType.Punch).setIterations(3, GoLoopType.PingPong));
		particles.Play ();
	}
	IEnumerator DelayedKill(float delay) {
		yield return new WaitForSeconds(delay);
		DefinitiveKill ();

	}
	void DefinitiveKill() {
		isDead = true;
		img.texture = deadTexture;
		img.color = colorReady;
		if (audioSrc != null) {
			audioSrc.clip = audioDestroy;
			audioSrc.Play ();
		}
		ParticleController.GetInstance ().Explode (transform.position);

		// Only monsters marked isMine advance the table, show the popup and track analytics, but
		// the current player is credited with the kill either way.
		if (isMine) {
			TableController.GetInstance ().ShowNextMonster();

			EventPopup.GetInstance ().PopKill (this);
			AnalyticsController.GetInstance ().TrackPageView ("/Table/MonsterKill");
		}
		TableController.GetInstance ().GetCurrentPlayer ().AddKilled ();
	}
	IEnumerator TeaseEnd(float delay) {
		yield return new WaitForSeconds(delay);
		TableController.GetInstance ().GetCurrentPlayer ().AddTeased ();
	}
}
