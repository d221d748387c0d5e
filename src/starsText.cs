/*
 * Shows stars earned against the maximum of five per level.
 */
using UnityEngine;

public class StarsText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// For example, 12 levels show "N/60".
		this.GetComponent<UnityEngine.UI.Text> ().text = PlayerPrefsManager.instance.GetStars() + "/" + PlayerPrefsManager.instance.levelsQty * 5;
	}

}
