// Stand-in for Unity's UI package (UnityEngine.UI: Text, Image, Button, ColorBlock, ScrollRect),
// UnityEngine.Events (UnityEvent, UnityAction: a button's onClick, wired by the host's scenes) and
// UnityEngine.SceneManagement.SceneManager: only the members the game's scripts and the host call.
using System.Collections.Generic;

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
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class ScrollRect : Behaviour {
		public float horizontalNormalizedPosition;
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		/// <summary>The methods a press calls; the host reads them to know which button a method is on.</summary>
		public readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}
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
