using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public float speed = 0.1f;
	public bool xAxis = false;
	public bool yAxis = true;
	public bool zAxis = false;

	private Vector3 rot;

	// Use this for initialization
	void Start () {
		// A private angle copy is kept and speed is added each frame, so the rate depends on frame
		// rate. For example, 0.1 at 60 fps is 6 degrees per second.
		rot = this.transform.localEulerAngles;
	}

	// Update is called once per frame
	void Update () {
		if( this.xAxis == true ) {
			rot.x += speed;
		}
		if( this.yAxis == true ) {
			rot.y += speed;
		}
		if( this.zAxis == true ) {
			rot.z += speed;
		}
		this.transform.localEulerAngles = rot;
	}
}
