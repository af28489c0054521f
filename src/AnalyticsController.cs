/*
 * Keeps one scene-wide analytics component reachable through a static accessor. It forwards screen
 * names to the Google Analytics object only while isEnabled is set, and logs them too in debug
 * mode, which is forced on in the editor.
 */
using UnityEngine;

public class AnalyticsController : MonoBehaviour
{
		private static AnalyticsController instance;

		public GoogleAnalyticsV4 ga;
		
		public bool isEnabled;
		public bool debugMode;

		public AnalyticsController() {}

		public static AnalyticsController GetInstance() {
				return instance;
		}
		
		void Start ()
		{
				instance = this;

				if (Application.isEditor) {
						debugMode = true;
				}
				
				// GameController registers itself in Awake, which Unity runs before any Start, so
				// its build version can be read here.
				if (isEnabled) {
						ga.bundleVersion = GameController.GetInstance ().buildVersion.ToString ();
						ga.OnAwake ();
				}
		}

		public void TrackPageView (string label)
		{
				if (isEnabled) {
						ga.LogScreen (label);
						if (debugMode)
								Debug.Log ("TrackPageView :: " + label);
				}
		}
}
