using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a power as text and fills to its place between min and max.
/// </summary>
public class PowerGage : ProgressBar {

	public int min;
	public int max;
	public Text value;

	public void SetValue(int v) {
		this.value.text = v.ToString( );
		this.SetProgress( (float)( v - this.min ) / (float)( this.max - this.min ) );
	}

	public void StopAnim() {
		if( this.tween != null ) {
			this.tween.destroy( );
		}
	}
}
