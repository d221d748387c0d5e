/*
 * On start, recolours whichever Image, Text and Button components are on this object, using the
 * manager's per-level palette. Each call passes in the existing colour, so its alpha carries over.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUIColor : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		if (GetComponent<Image>() != null) {
			GetComponent<Image>().color = PlayerPrefsManager.instance.GetUIColor(GetComponent<Image>().color);
		}
		if (GetComponent<Text>() != null) {
			GetComponent<Text>().color = PlayerPrefsManager.instance.GetUIColor(GetComponent<Text>().color);
		}
		if (GetComponent<Button>() != null) {
			Button button = GetComponent<Button>();
			// ColorBlock is a struct, so the edited copy has to be assigned back to button.colors
			// to take effect.
			ColorBlock colorBlock = button.colors;
			colorBlock.normalColor = PlayerPrefsManager.instance.GetUIColor(colorBlock.normalColor);
			colorBlock.highlightedColor = PlayerPrefsManager.instance.GetUIColor(colorBlock.highlightedColor);
			colorBlock.pressedColor = PlayerPrefsManager.instance.GetUIColor(colorBlock.pressedColor);
			colorBlock.disabledColor = PlayerPrefsManager.instance.GetUIColor(colorBlock.disabledColor);
			button.colors = colorBlock;
		}
	}
}
