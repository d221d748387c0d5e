using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses a Text's white colour alpha between 0 and about 0.6, turning around at either end.
/// </summary>
public class TextEffectAlpha : MonoBehaviour {

	private float glowEffectAlpha;
	private bool glowEffectIncrease;

	void FixedUpdate() {
		if (glowEffectAlpha <= 0)
		{
			glowEffectIncrease = true;
		}
		else if (glowEffectAlpha >= .6f)
		{
			glowEffectIncrease = false;
		}
		
		if (glowEffectIncrease)
		{
			// Rises 1.6 per real second: each fixed step covers deltaTime of game time, and
			// dividing by timeScale cancels slow motion.
			glowEffectAlpha += Time.deltaTime * 1.6f / Time.timeScale;
		}
		else
		{
			glowEffectAlpha -= Time.deltaTime * 1.6f / Time.timeScale;
		}

		GetComponent<Text>().color = new Color(1, 1, 1, glowEffectAlpha);
    }
}
