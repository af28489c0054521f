using UnityEngine;

/// <summary>
/// A bar whose fill is scaled on x to the share of progress, from 0 (empty) to 1 (full).
/// </summary>
public class ProgressBar : MonoBehaviour {

	public Transform fill;

	protected AbstractGoTween tween;

	public void SetProgress(float p) {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.fill, 0.5f, new GoTweenConfig( ).scale( new Vector3( p, 1, 1 ) ).setEaseType( GoEaseType.QuadInOut ) );
	}

	public void ResetProgress() {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.fill.localScale = new Vector3( 0, 1, 1 );
	}
}
