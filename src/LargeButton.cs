/*
 * On hover, tweens the RawImage colour to colorHover over 0.2 seconds and plays the AudioSource;
 * on leave, tweens back to colorNormal.
 */
using UnityEngine;
using UnityEngine.UI;

public class LargeButton : MonoBehaviour {

	public Color colorHover;
	public Color colorNormal;

	private AbstractGoTween tween;

	public void OnMouseOver() {
		// Destroying the previous tween keeps a hover and a leave from animating the colour at the
		// same time.
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.GetComponent<RawImage>(), 0.2f, new GoTweenConfig( ).colorProp( "color", this.colorHover ) );
		this.GetComponent<AudioSource>().Play();
	}

	public void OnMouseLeave() {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.GetComponent<RawImage>(), 0.2f, new GoTweenConfig( ).colorProp( "color", this.colorNormal ) );
	}
}
