/*
 * Marks a spell target. FocusTarget fades the marker in and pulses its scale between full size and
 * 0.6. BlurTarget stops the pulse and fades out, and LockTarget stops the pulse and eases back to
 * full size.
 */
using UnityEngine;

public class SpellTarget : MonoBehaviour {
	public Player player;
	public TableCard card;
	
	private AbstractGoTween tween;
	private AbstractGoTween alphaTween;
	private CanvasGroup grp;

	private Vector3 normalScale = new Vector3(1f, 1f, 1f);
	private Vector3 animScale = new Vector3(0.6f, 0.6f, 0.6f);

	void Start () {
		grp = GetComponent<CanvasGroup> ();
		grp.alpha = 0f;
	}

	public void FocusTarget() {
		// Resetting to full scale makes each pulse start from the same size, even if an earlier
		// pulse was stopped midway.
		transform.localScale = normalScale;

		if (tween != null) {
			tween.destroy ();
		}

		// An iteration count of -1 makes the tween repeat until it is destroyed.
		tween = Go.to (transform, 1f, new GoTweenConfig().scale(animScale).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.QuadInOut));

		if (alphaTween != null) {
			alphaTween.destroy();
		}

		alphaTween = Go.to (grp, 0.5f, new GoTweenConfig ().floatProp ("alpha", 1f));
	}

	public void BlurTarget() {
		// The scale is left wherever the pulse stopped; only the alpha is animated.
		if (tween != null) {
			tween.destroy ();
		}

		if (alphaTween != null) {
			alphaTween.destroy();
		}

		alphaTween = Go.to (grp, 0.2f, new GoTweenConfig ().floatProp ("alpha", 0f));
	}

	public void LockTarget() {
		if (tween != null) {
			tween.destroy();
		}

		tween = Go.to (transform, 0.2f, new GoTweenConfig ().scale (normalScale).setEaseType (GoEaseType.QuadInOut));
	}
}
