/*
 * Fades the object's CanvasGroup to 0.6 alpha over 0.2 seconds on hover and back to full alpha on
 * leave.
 */
using UnityEngine;

public class CanvasButton : MonoBehaviour {

	private CanvasGroup grp;
	private AbstractGoTween tween;

	void Start () {
	
		grp = this.GetComponent<CanvasGroup>( );
	}

	public void OnMouseOver() {
		
		// Destroying the running tween first keeps a half-finished fade from competing with the
		// new one on the same alpha.
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.grp, 0.2f, new GoTweenConfig( ).floatProp( "alpha", 0.6f ) );
	}
	
	public void OnMouseLeave() {
		
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.grp, 0.2f, new GoTweenConfig( ).floatProp( "alpha", 1 ) );
	}
}
