/*
 * Drives a RawImage button with hover and leave colour tweens, a locked state that swaps texture
 * and colour and turns off interaction through its CanvasGroup, and an optional glow object for
 * focus. Start records the image's current texture as the normal one, then applies Lock or Unlock
 * according to isLocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgButton : MonoBehaviour {

	public GameObject glow;
	public Color colorNormal;
	public Color colorHover;
	public Color colorLocked;
	public float animSpeed = 0.3f;
	public bool isLocked;
	public Texture2D normalImg;
	public Texture2D lockedImg;

	private RawImage img;
	private CanvasGroup grp;
	private AbstractGoTween tween;

	void Start () {
	
		this.img = this.GetComponent<RawImage>( );
		this.grp = this.GetComponent<CanvasGroup>( );
		// Overwrites any normalImg set in the inspector, so Unlock restores the texture the image
		// started with.
		this.normalImg = this.img.texture as Texture2D;
		if( this.isLocked == true ) {
			this.Lock( );
		} else {
			this.Unlock( );
		}
	}

	public void OnMouseOver() {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.img, this.animSpeed, new GoTweenConfig( ).colorProp( "color", this.colorHover ) );
		this.GetComponent<AudioSource>( ).Play( );
	}

	public void OnMouseLeave() {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
		this.tween = Go.to( this.img, this.animSpeed, new GoTweenConfig( ).colorProp( "color", this.colorNormal ) );
	}

	public void Lock() {
		this.isLocked = true;
		this.img.texture = this.lockedImg;
		this.img.color = this.colorLocked;
		// Turning off interactable and blocksRaycasts stops UI clicks and pointer events from
		// reaching this button and its children.
		this.grp.interactable = false;
		this.grp.blocksRaycasts = false;
	}
	
	public void Unlock() {
		this.isLocked = false;
		this.img.texture = this.normalImg;
		this.img.color = this.colorNormal;
		this.grp.interactable = true;
		this.grp.blocksRaycasts = true;
	}

	public void SetFocus() {
		// glow is optional; with none assigned, SetFocus and RemoveFocus do nothing.
		if( this.glow != null ) {
			this.glow.SetActive( true );
		}
	}

	public void RemoveFocus() {
		if( this.glow != null ) {
			this.glow.SetActive( false );
		}
	}

}
