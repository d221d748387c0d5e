/*
 * Runs a bomb hazard in a 2D scene. When any collider enters its trigger, it reports a crash to
 * the WorldController and swaps the bomb sprite for an explosion. FixedUpdate then grows the
 * explosion and fades it out for about 0.2 seconds, and finally deactivates the whole object.
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{

	GameObject worldController;

    public GameObject bomb;
    public GameObject explosion;

	bool exploded;

	bool effect;
	float effectTime;
	float originalScale;

	void Start()
	{
		worldController = GameObject.Find("WorldController");

		explosion.SetActive (false);
	}

	/// <summary>
	/// The collider is switched off first, so further contacts cannot trigger a second crash
	/// report.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		exploded = true;
		GetComponent<CircleCollider2D> ().enabled = false;

        worldController.GetComponent<WorldController>().PlayerCrashed (true);

		originalScale = explosion.transform.localScale.x;
		effect = true;

		bomb.SetActive (false);
		explosion.SetActive (true);
	}

	void FixedUpdate()
	{
		if(effect && PlayerPrefsManager.instance.pause == false)
		{
			// Dividing by Time.timeScale keeps the effect's length from stretching when the game
			// runs slowed down.
			effectTime += Time.deltaTime / Time.timeScale;

			// Scale grows by five times the original per second. At effectTime 0.1 the scale is
			// 1.5 times and alpha is 0.5; at 0.2 it is 2 times and alpha reaches 0.
			explosion.transform.localScale = new Vector3(originalScale + (effectTime * originalScale * 5), originalScale + (effectTime * originalScale * 5) , 1);
			explosion.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f - (effectTime * 5));

			if (effectTime > 0.2f) 
			{
				effect = false;
				effectTime = 0;

				gameObject.SetActive (false);
			}
		}
	}

}
