using UnityEngine;

/// <summary>
/// Pulses uniform x/y scale between sizeMin and sizeMax; z stays 1.
/// </summary>
public class EffectSize : MonoBehaviour {

	private float buttonEffectSize;
	private bool buttonEffectIncrease;
	public float effectSpeed = 0.25f;
	public float sizeMin = 0.85f;
	public float sizeMax = 1f;

	// Use this for initialization
	void Start () {

		buttonEffectSize = sizeMin;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Makes the size bounce between sizeMin and sizeMax continuously.
		if (buttonEffectSize <= sizeMin) 
		{
			buttonEffectIncrease = true;
		} 
        else if (buttonEffectSize >= sizeMax) 
		{
			buttonEffectIncrease = false;
		}

		if (buttonEffectIncrease) 
		{
			// Dividing by timeScale keeps the pulse speed steady when the game is slowed; a
			// timeScale of zero gives infinity or NaN.
			buttonEffectSize += Time.deltaTime*effectSpeed/Time.timeScale;
		} 
        else 
		{
			buttonEffectSize -= Time.deltaTime*effectSpeed/Time.timeScale;
		}

		transform.localScale = new Vector3(buttonEffectSize, buttonEffectSize,1f);
	
	}
}
