/*
 * Animates a carousel entry between a hidden pose (zero scale and rotation) and a shown pose (unit
 * scale, tilted 5 degrees on z) with Go tweens, and plays its AudioSource when it appears. Start
 * applies the hidden pose, so an item stays invisible until AnimIn runs.
 */
using UnityEngine;

public class CarouselItem : MonoBehaviour {

	private AbstractGoTween tween;
	private Vector3 normalScale = new Vector3(1,1,1);
	private Vector3 normalRotation = new Vector3(0,0,5);

	private Vector3 hiddenScale = Vector3.zero;
	private Vector3 hiddenRotation = Vector3.zero;

	void Start () {
		this.transform.localScale = this.hiddenScale;
		this.transform.localEulerAngles = this.hiddenRotation;
	}

	public void AnimIn(float delay = 0.5f) {
		if( this.tween != null ) {
			this.tween.destroy( );	
		}
		// With Carousel's 0.5 second delay, this starts as the previous item's 0.5 second AnimOut
		// ends.
		this.tween = Go.to( this.transform, 0.5f, new GoTweenConfig( ).scale( this.normalScale ).localEulerAngles( this.normalRotation ).setEaseType( GoEaseType.BackInOut ).setDelay( delay ) );
		this.GetComponent<AudioSource>( ).Play( );
	}

	public void AnimOut() {
		if( this.tween != null ) {
			this.tween.destroy( );	
		}
		this.tween = Go.to( this.transform, 0.5f, new GoTweenConfig( ).scale( this.hiddenScale ).localEulerAngles( this.hiddenRotation ).setEaseType( GoEaseType.BackOut ) );
	}
}
