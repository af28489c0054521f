// Stand-in for the Google Analytics for Unity plugin: screen views are printed instead of sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public string bundleVersion;

	public void OnAwake() {
	}

	public void LogScreen(string screen) {
		Debug.Log("Analytics: screen " + screen);
	}
}
