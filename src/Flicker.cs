/*
 * Makes a Light flicker: a coroutine picks a new random target intensity every interval seconds
 * while isFlickering is set, and Update eases the light toward that target each frame.
 */
using UnityEngine;
using System.Collections;

public class Flicker : MonoBehaviour {

	public bool isFlickering;
	public float interval;
	public float minIntensity;
	public float maxIntensity;
	public float intensity;
	public float speed = 1;

	// Use this for initialization
	void Start () {
		this.intensity = 1f;
		// The loop checks isFlickering only at start and after each wait; if it is false here, the
		// coroutine ends at once and nothing here restarts it.
		this.StartCoroutine( "Interval" );
	}

	void Update () {
		this.GetComponent<Light>().intensity = Mathf.Lerp( this.GetComponent<Light>( ).intensity, this.intensity, Time.deltaTime * this.speed );
	}

	public IEnumerator Interval() {
		while( this.isFlickering == true ) {
			yield return new WaitForSeconds( this.interval );
			this.intensity = UnityEngine.Random.Range( this.minIntensity, this.maxIntensity );
		}
	}
}
