/*
 * Animates one line drawn by LineDrawer. Draw grows the line to full scale and alpha. Undraw
 * shrinks its width to zero and fades it, then destroys it. SetColor tweens its RawImage colour.
 * Each of the three tweens is stored so a new call can cancel the previous one of the same kind,
 * and Kill cancels all of them before destroying the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineObject : MonoBehaviour {

    private AbstractGoTween alphaTween;
    private AbstractGoTween colorTween;
    private AbstractGoTween scaleTween;

    public void Draw(float animSpeed, float delay = 0) {
        if ( this.alphaTween != null ) {
            this.alphaTween.destroy();
        }
        if ( this.scaleTween != null ) {
            this.scaleTween.destroy( );
        }
        // Scale and alpha share one duration and delay, so the line grows and fades in together.
        this.scaleTween = Go.to(this.transform, animSpeed, new GoTweenConfig().scale(Vector3.one ).setEaseType(GoEaseType.QuintInOut).setDelay(delay));
        this.alphaTween = Go.to(this.GetComponent<CanvasGroup>(), animSpeed, new GoTweenConfig().floatProp("alpha" , 1).setEaseType(GoEaseType.Linear).setDelay(delay));
    }

    public void Undraw(float animSpeed, float delay = 0) {
        if( this.alphaTween != null ) {
            this.alphaTween.destroy();
        }
        if( this.scaleTween != null ) {
            this.scaleTween.destroy();
        }
        // Only x goes to zero, so the line retracts toward its left pivot while keeping its
        // height.
        this.scaleTween = Go.to(this.transform, animSpeed, new GoTweenConfig().scale(new Vector3(0,1,1)).setEaseType(GoEaseType.QuintInOut).setDelay(delay));
        // Kill is the completion callback, so the object is destroyed only once the fade has
        // finished.
        this.alphaTween = Go.to(this.GetComponent<CanvasGroup>(), animSpeed, new GoTweenConfig().floatProp("alpha" , 0).setEaseType(GoEaseType.Linear).setDelay(delay).onComplete(this.Kill));
    }

	public void SetColor(Color c) {
		if( this.colorTween != null ) {
			this.colorTween.destroy( );
		}
		this.colorTween = Go.to( this.GetComponent<RawImage>(), 0.4f, new GoTweenConfig( ).colorProp( "color", c ) );
	}

    /// <summary>
    /// The optional tween parameter lets Kill serve as a Go onComplete callback as well as a direct
    /// call.
    /// </summary>
    public void Kill(AbstractGoTween t = null) {
        if( this.alphaTween != null ) {
            this.alphaTween.destroy();
        }
        if( this.scaleTween != null ) {
            this.scaleTween.destroy();
        }
		if( this.colorTween != null ) {
			this.colorTween.destroy();
		}
        Destroy(this.gameObject);
    }
}
