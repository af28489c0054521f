/*
 * Overlays a poison or freeze icon on a fading canvas group. Poison and Freeze pick the texture
 * and fade in after an optional delay. FadeOut and Hide clear it, and Kill stops the fade before
 * destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special : MonoBehaviour {
	public Texture2D poison;
	public Texture2D freeze;
	
	private RawImage img;
	private AbstractGoTween tween;
	private CanvasGroup grp;

	void Start() {
		img = GetComponent<RawImage> ();
		grp = GetComponent<CanvasGroup> ();
		// The icon stays invisible until an effect is applied.
		grp.alpha = 0f;
	}

	public void Poison(float delay = 0f) {
		img.texture = poison;
		FadeIn (delay);
	}

	public void Freeze(float delay = 0f) {
		img.texture = freeze;
		FadeIn (delay);
	}

	public void FadeIn(float delay = 0f) {
		if (tween != null) {
			tween.destroy ();
		}
		
		tween = Go.to (grp, 0.5f, new GoTweenConfig ().floatProp ("alpha", 1f).setDelay(delay));
	}

	public void FadeOut() {
		if (tween != null) {
			tween.destroy ();
		}
		
		tween = Go.to (grp, 0.5f, new GoTweenConfig ().floatProp ("alpha", 0f));
	}

	public void Hide() {
		grp.alpha = 0f;
	}

	public void Kill() {
		if (tween != null) {
			tween.destroy();
		}
		
		Destroy (gameObject);
	}
}
