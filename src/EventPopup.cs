/*
 * Shows a kill announcement: the panel tweens from a hidden scale and rotation to a visible pose
 * with particles and sound, holds, then tweens back. The static instance is set in Start and read
 * through GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;

public class EventPopup : MonoBehaviour {
	private static EventPopup instance;

	public Text txt;
	public RawImage icon;
	public AudioSource audioSrc;
	public ParticleSystem particles;

	private AbstractGoTween tween;
	private AbstractGoTween alphaTween;

	public Vector3 hiddenScale;
	public Vector3 visibleScale;
	public Vector3 hiddenRot;
	public Vector3 visibleRot;

	
	public static EventPopup GetInstance() {
		return instance;
	}
	
	void Start () {
		// Until this Start runs, GetInstance returns null; if several popups exist, the last one
		// to start is the one returned.
		instance = this;
		transform.localScale = hiddenScale;
		transform.localEulerAngles = hiddenRot;
	}

	public void PopKill(Monster monster) {
		txt.text = monster.title;
		icon.texture = monster.mainTexture;
		Pop ();
	}

	public void PopDoubleKill() {

	}

	public void PopTripleKill() {

	}
	
	public void Pop() {
		// Destroying the running tween first keeps a repeated Pop from fighting an in-flight show
		// or hide tween on the same transform.
		if (tween != null) {
			tween.destroy ();
		}

		tween = Go.to (transform, 0.5f, new GoTweenConfig ().scale (visibleScale).localEulerAngles (visibleRot).setEaseType (GoEaseType.BackOut).onComplete (PopComplete));

		particles.Play ();
		audioSrc.Play ();
	}

	public void PopComplete(AbstractGoTween t) {
		if (tween != null) {
			tween.destroy ();
		}
		
		// The 0.5 second delay is the hold time before the popup shrinks away.
		tween = Go.to (transform, 0.5f, new GoTweenConfig ().scale (hiddenScale).localEulerAngles (hiddenRot).setEaseType (GoEaseType.BackIn).setDelay (0.5f));
	}
}
