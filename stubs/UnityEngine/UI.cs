// Stand-in for Unity's UI package (UnityEngine.UI: Text, Image, Button, ColorBlock, ScrollRect) and
// UnityEngine.SceneManagement.SceneManager: only the members the game's scripts call.
namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color disabledColor;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
	}

	public class ScrollRect : Behaviour {
		public float horizontalNormalizedPosition;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}
