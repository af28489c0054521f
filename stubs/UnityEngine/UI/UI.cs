// Stand-in for the Unity engine's UI (UnityEngine.UI): the widgets keep their state; the host's
// look command prints them.
using UnityEngine;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class InputField : Behaviour {
		public string text = "";
	}
}
