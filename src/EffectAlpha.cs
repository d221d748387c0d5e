/*
 * Pulses the alpha of whichever Image, Text or SpriteRenderer is on this object, ramping it up and
 * down between alphaMin and alphaMax at effectSpeed per second. Start begins at alphaMin. Each
 * Update flips direction at a bound, steps the alpha, then writes it to every present component
 * while keeping its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectAlpha : MonoBehaviour {



	private float glowEffectAlpha;
	private bool glowEffectIncrease;
	public float effectSpeed = 1;
	public float alphaMin;
	public float alphaMax = 1f;

	// Use this for initialization
	void Start () {
		glowEffectAlpha = alphaMin;
		
	}

	// Update is called once per frame
	void Update () 
	{

		// A step can overshoot a bound before the direction flips, so alpha may briefly leave the
		// range.
		if (glowEffectAlpha <= alphaMin) 
		{
			glowEffectIncrease = true;
		} 
        else if (glowEffectAlpha >= alphaMax) 
		{

			glowEffectIncrease = false;
		}
		
		if (glowEffectIncrease) 
		{
			glowEffectAlpha += Time.deltaTime*effectSpeed;
		} 
        else 
		{
			glowEffectAlpha -= Time.deltaTime*effectSpeed;
		}
		
		if (GetComponent<Image>()!=null)
		{
			GetComponent<Image> ().color = new Color (GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b, glowEffectAlpha);
		}

		if (GetComponent<Text>()!=null)
		{
			GetComponent<Text> ().color = new Color (GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, glowEffectAlpha);
		}

		if (GetComponent<SpriteRenderer>()!=null)
		{
			GetComponent<SpriteRenderer> ().color = new Color (GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, glowEffectAlpha);
		}
		
	}
}
