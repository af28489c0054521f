// Stand-in for the Unity engine (UnityEngine): assets, sound, particles, lights, cameras, input,
// logging and the application. They keep their state and do nothing else.
using System;

namespace UnityEngine {

	public static class Debug {
		public static void Log(object message) {
			Console.Out.WriteLine( message );
		}

		public static void LogError(object message) {
			Console.Error.WriteLine( message );
		}
	}

	public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

	public static class Application {
		public static bool isEditor {
			get { return false; }
		}

		public static bool isMobilePlatform {
			get { return false; }
		}

		/// <summary>
		/// This and the two flags above are fixed whatever machine runs the code; Unity reports the
		/// actual platform, editor and device.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void Quit() {
			World.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log( "Open URL: " + url );
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public class TextAsset : Object {
		public string text;

		public TextAsset(string text) {
			this.text = text;
		}
	}

	public static class Resources {
		/// <summary>
		/// The art is not here: each texture is a blank placeholder named by its path.
		/// </summary>
		public static T Load<T>(string path) where T : Texture {
			Texture2D t = new Texture2D( 1, 1 );
			t.name = path;
			return (T)(Texture)t;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			this.isPlaying = true;
		}

		public void Stop() {
			this.isPlaying = false;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			this.isPlaying = true;
		}

		public void Stop() {
			this.isPlaying = false;
		}
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The position comes back unchanged; Unity's camera would project screen pixels into world
		/// space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Collider2D : Behaviour {
	}
}
