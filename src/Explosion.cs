/*
 * Plays the explosion sound on start. Then, in each physics step while the game is not paused, it
 * grows the sprite and fades it out over about 0.2 seconds, and then destroys the object.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	private float effectTime;
	private float originalScale;

	// Use this for initialization
	void Start () {
		originalScale = transform.localScale.x;
		
		SoundGameManager.instance.PlayExplosion();
	}
	void FixedUpdate()
	{
		if (!PlayerPrefsManager.instance.pause)
		{
			effectTime += Time.deltaTime;

			// At 0.2 s the scale reaches twice the original (s + 0.2·s·5) and the alpha below
			// reaches 0 (1 − 0.2·5).
			transform.localScale = new Vector3(originalScale + effectTime * originalScale * 5, originalScale + effectTime * originalScale * 5, 1);
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - effectTime * 5f);
			
			if (effectTime > 0.2f)
			{
				effectTime = 0;
				Destroy(gameObject);
			}
		}
	}
}
