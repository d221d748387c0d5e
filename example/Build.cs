using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Helpers that make scene objects as the editor would: named, parented, with components.</summary>
public static class Build {

	public static GameObject Object(string name, GameObject parent, params Type[] types) {
		var go = new GameObject(name, types);
		go.transform.SetParent(parent == null ? null : parent.transform);
		return go;
	}

	/// <summary>A UI object, with a RectTransform.</summary>
	public static GameObject Ui(string name, GameObject parent, params Type[] types) {
		return Object(name, parent, types.Append(typeof(RectTransform)).ToArray());
	}

	public static GameObject Image(string name, GameObject parent) {
		return Ui(name, parent, typeof(Image));
	}

	public static Text Text(string name, GameObject parent, string text = "") {
		Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>Images named name0, name1 … under their parents.</summary>
	public static GameObject[] Images(string name, GameObject[] parents) {
		return parents.Select((p, i) => Image(name + i, p)).ToArray();
	}

	public static GameObject[] Images(string name, GameObject parent, int count) {
		return Images(name, Enumerable.Repeat(parent, count).ToArray());
	}

	/// <summary>A blank sound of that length.</summary>
	public static AudioClip Clip(string name, float seconds) {
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	public static GameObject Inactive(GameObject go) {
		go.SetActive(false);
		return go;
	}
}
