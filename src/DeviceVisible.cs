/*
 * Shows or hides its GameObject once at start, based on the running platform and three inspector
 * flags.
 */
using UnityEngine;

public class DeviceVisible : MonoBehaviour {

	public bool isMobileVisible = false;
	public bool isWebGlVisible = false;
	public bool isStandaloneVisible = false;

	void Start () {
	
		if( Application.platform == RuntimePlatform.WebGLPlayer && this.isWebGlVisible == true ) {
			this.gameObject.SetActive( true );

		} else if( Application.isMobilePlatform == true && this.isMobileVisible == true ) {
			this.gameObject.SetActive( true );

		} else if( this.isStandaloneVisible == true ) {
			this.gameObject.SetActive( true );

		} else {
			this.gameObject.SetActive( false );
		}
	}
}
