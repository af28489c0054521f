using UnityEngine;

/// <summary>
/// A screen or form. It starts hidden, fades its CanvasGroup in or out in 0.5 s after the delay,
/// and takes input only while shown.
/// </summary>
public class ScreenController : MonoBehaviour {

	private CanvasGroup grp;
	private AbstractGoTween tween;

	void Start() {
		this.grp = this.GetComponent<CanvasGroup>( );
		this.grp.alpha = 0f;
		this.grp.interactable = false;
		this.grp.blocksRaycasts = false;
	}

	public void FadeIn(float delay = 0) {
		this.Fade( 1f, delay );
	}

	public void FadeOut(float delay = 0) {
		this.Fade( 0f, delay );
	}

	private void Fade(float alpha, float delay) {
		this.grp.interactable = alpha > 0f;
		this.grp.blocksRaycasts = alpha > 0f;
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.grp, 0.5f, new GoTweenConfig( ).floatProp( "alpha", alpha ).setDelay( delay ) );
	}
}
