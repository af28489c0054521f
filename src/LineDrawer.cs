/*
 * Draws straight UI lines between two points. It instantiates a line prefab, stretches and rotates
 * its RectTransform, and stores each line in a name-keyed dictionary so lines can later be
 * recoloured, animated away or removed. A static instance set in Start lets other code reach it
 * through GetInstance, which returns null before Start has run. Each line's LineObject owns its
 * own tweens and destruction; this class only tracks which lines exist.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LineDrawer : MonoBehaviour {

	private static LineDrawer instance;

	public float animSpeed = 1.5f;
	public float lineHeight = 8;
	public Transform pivot;
	public GameObject line;
	public bool isAnim;
	/// <summary>
	/// Multiplies the world distance between the end points to give the line's width in
	/// RectTransform units.
	/// </summary>
	public float scaleFactor;
	public Color defaultColor = Color.white;

	private Dictionary<string,GameObject> lines = new Dictionary<string, GameObject>();

	// Animation objects
	private AbstractGoTween colorTween;
	private AbstractGoTween tween;

	public static LineDrawer GetInstance() {
		return instance;
	}

	void Start() {
		instance = this;
	}
	
	public GameObject DrawLine(string name, Vector3 a, Vector3 b, GameObject container = null, float delay = 0) {
		
        GameObject l = Instantiate(this.line);
        l.name = name;
		if( container != null ) {
			l.transform.SetParent( container.transform, false );
		} else {
			l.transform.SetParent( this.transform, false );
		}
		l.GetComponent<RawImage>( ).color = this.defaultColor;
		Vector3 ba = b - a;
		float dist = ba.magnitude;
		l.GetComponent<RectTransform>().sizeDelta = new Vector2(dist * this.scaleFactor, this.lineHeight);
		// A pivot at the left middle makes point a the start of the line, with its width running
		// toward b. For a=(0,0) and b=(3,4): distance 5, width 5*scaleFactor, angle atan2(4,3) of
		// about 53.13 degrees.
		l.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
		l.GetComponent<RectTransform>().position = a;
		float angle = Mathf.Atan2(ba.y, ba.x) * Mathf.Rad2Deg;
        l.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, angle);
		// Indexer assignment lets a repeated name replace the stored reference instead of
		// throwing.
		this.lines[name] = l;
		
		if( this.isAnim ) {
            // Starts collapsed and transparent so LineObject.Draw can grow it to full scale and
            // alpha after the delay.
            l.transform.localScale = new Vector3(0,0,1);
			l.GetComponent<CanvasGroup>( ).alpha = 0;
			l.GetComponent<LineObject>( ).Draw( this.animSpeed, delay );
		}
		// The pivot marker moves to the start of the most recent line; ClearLines hides it again.
		this.pivot.position = a;
		this.pivot.gameObject.SetActive( true );
		return l;
	}

	public void SetLinesColor(Color c) {

		foreach( KeyValuePair<string,GameObject> l in this.lines ) {
			l.Value.GetComponent<LineObject>().SetColor( c );
		}
	}

	public void Show() {
		this.GetComponent<CanvasGroup>( ).alpha = 1;
	}
	
	public void FadeOut(bool reset = false) {
		if( this.tween != null ) {
			this.tween.destroy( );
		}	
		if( reset == true ) {
			// With reset, ResetDrawer runs when the fade ends, destroying every line and restoring
			// alpha to 1 for the next drawing.
			this.tween = Go.to( this.GetComponent<CanvasGroup>( ), 0.5f, new GoTweenConfig( ).floatProp( "alpha", 0 ).onComplete( this.ResetDrawer ) );
		} else {
			this.tween = Go.to( this.GetComponent<CanvasGroup>( ), 0.5f, new GoTweenConfig( ).floatProp( "alpha", 0 ) );
		}
	}

	public void ResetDrawer(AbstractGoTween t = null) {
		this.ClearLines( );
		this.Show( );
	}

	public bool LineExists(string key) {
		return this.lines.ContainsKey( key );
	}

	public void RemoveLine(string key) {
		if( this.lines.ContainsKey( key ) ) {
			this.lines[key].GetComponent<LineObject>( ).Kill( );
			this.lines.Remove( key );
		}
	}

	public void UndrawLine(string key, float delay = 0) {
		if( this.lines.ContainsKey( key ) ) {
			this.lines[key].GetComponent<LineObject>( ).Undraw( this.animSpeed, delay );
			// The entry is removed at once, but the object destroys itself only when its undraw
			// fade ends, so LineExists returns false while the line is still visible.
			this.lines.Remove( key );
		}
	}

	public void ClearLines() {
		foreach( KeyValuePair<string, GameObject> l in this.lines ) {
			l.Value.GetComponent<LineObject>().Kill( );
		}
		// Clearing after the loop avoids changing the dictionary while it is being enumerated.
		this.lines.Clear();
		this.pivot.gameObject.SetActive( false );
	}
}
