/*
 * Drags a spell cursor with the mouse and highlights valid targets beneath it. While enabled,
 * Update moves it to the mouse's world position and redraws a line from the spell to it. The
 * trigger callbacks record the collider entered and fade a highlight in; leaving that same
 * collider fades it out. The type field decides whether players or cards still in play count as
 * targets. Show reparents the cursor to the table and grows it; Hide shrinks it and clears the
 * lines.
 */
using UnityEngine;

public class SpellPointer : MonoBehaviour {
	public enum TriggerType { Player, Card }
	public TriggerType type;

	public Transform spell;
	public bool isEnabled = false;
	public ParticleSystem particles;
	public CanvasGroup highlight;
	public float zIndex;
	public Collider2D currentCollider;

	public Vector3 hiddenScale = Vector3.zero;
	public Vector3 visibleScale = new Vector3(1f, 1f, 1f);
	private AudioSource audioSrc;
	private bool highlighted = false;
	private Camera cam;

	private AbstractGoTween tween;
	private AbstractGoTween highlightTween;

	void Start () {
		audioSrc = GetComponent<AudioSource> ();
		transform.localScale = hiddenScale;
		highlight.alpha = 0f;
	}
	
	void Update () {
		if (isEnabled) {
			if (cam == null) {
				// The UI camera is fetched from the game controller on the first enabled frame and
				// cached.
				cam = GameController.GetInstance ().uiCam;
			}

			Vector3 pos = cam.ScreenToWorldPoint (Input.mousePosition);
			// Zeroing z keeps the cursor on the UI plane, and the same is done for both line ends.
			pos.z = 0f;
			transform.position = pos;

			// Draw a line to the spell
			LineDrawer.GetInstance ().ClearLines ();
			Vector3 spellPos = spell.position;
			spellPos.z = 0f;
			Vector3 ourPos = transform.position;
			ourPos.z = 0f;
			// This is the ratio of canvas-space x to world x; for example, an anchored x of 200 at
			// a world x of 2 gives a factor of 100.
			LineDrawer.GetInstance ().scaleFactor = GetComponent<RectTransform>().anchoredPosition.x / transform.position.x;
			LineDrawer.GetInstance ().DrawLine ("spell-line", spellPos, ourPos, null, 0f);
			
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		bool doEffect = false;

		if (type == TriggerType.Player) {
			Player p = other.GetComponent<SpellTarget> ().player;
			if (p != null) {
				doEffect = true;
			}
		}

		if (type == TriggerType.Card) {
			TableCard card = other.GetComponent<SpellTarget>().card;
			// Cards that are done or swapped get no sound and no highlight.
			if (card != null && !card.isDone && !card.swapped){
				doEffect = true;
			}
		}

		if (doEffect) {
			audioSrc.Play ();
			currentCollider = other;
			ShowHighlight ();
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// Only leaving the recorded collider clears the highlight, so exiting a different
		// overlapping target leaves it lit.
		if (currentCollider == other) {
			HideHighlight ();
			currentCollider = null;
		}
	}

	public void Show() {
		transform.SetParent (TableController.GetInstance ().transform);
		isEnabled = true;
		particles.Play ();

		if (tween != null) {
			tween.destroy ();
		}

		tween = Go.to (transform, 0.5f, new GoTweenConfig ().scale (visibleScale).setEaseType (GoEaseType.BackOut));
	}

	public void Hide() {
		isEnabled = false;
		particles.Stop ();

		if (tween != null) {
			tween.destroy ();
		}

		// The shrink is faster than the 0.5 second grow in Show.
		tween = Go.to (transform, 0.2f, new GoTweenConfig ().scale (hiddenScale).setEaseType (GoEaseType.BackIn));
		LineDrawer.GetInstance ().ClearLines ();
	}

	public void ShowHighlight() {
		highlighted = true;

		if (highlightTween != null) {
			highlightTween.destroy();
		}

		highlightTween = Go.to(highlight, 0.2f, new GoTweenConfig().floatProp("alpha", 1f));
	}

	public void HideHighlight() {
		highlighted = false;

		if (highlightTween != null) {
			highlightTween.destroy();
		}
		
		highlightTween = Go.to(highlight, 0.2f, new GoTweenConfig().floatProp("alpha", 0f));
	}
}
