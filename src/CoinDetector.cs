/*
 * When this object's 2D trigger touches a spawned coin or diamond clone while WorldController
 * reports no crash, it credits the pickup to WorldController by name and plays a short pop effect.
 * OnTriggerEnter2D stores the picked object and its starting scale, then FixedUpdate grows and
 * fades it for a quarter second before deactivating it. A new pickup during the effect hides the
 * previous one at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDetector : MonoBehaviour {

	private GameObject worldController;
	private GameObject pickedObject;
	private bool effect;
	private float effectTime;
	private float originalScale;

	// Use this for initialization
	void Start () 
	{
		worldController = GameObject.Find("WorldController");
		// Starts as an empty placeholder object, which the first pickup deactivates.
		pickedObject = new GameObject();

	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(worldController.GetComponent<WorldController>().playerCrashed == false)
		{
			if(coll.gameObject.name.Equals("coin1(Clone)")||coll.gameObject.name.Equals("coin2(Clone)")||
				coll.gameObject.name.Equals("diamond1random(Clone)")||coll.gameObject.name.Equals("diamond1(Clone)")
				||coll.gameObject.name.Equals("diamond2(Clone)")||coll.gameObject.name.Equals("diamond3(Clone)"))
			{
				worldController.GetComponent<WorldController>().AddLevelCoins(coll.gameObject.name);
				if(pickedObject)
				{
					pickedObject.SetActive(false);
				}
				pickedObject = coll.gameObject;
				originalScale = pickedObject.transform.localScale.x;
				effect = true;
				effectTime = 0;
			}

		}
	}
	
	void FixedUpdate()
	{
		if(effect)
		{
			effectTime += Time.deltaTime;

			// Example: at effectTime 0.25 the scale is 1.75 times the original, and the alpha
			// below reaches 0 (1 - 0.25*4) at that moment.
			pickedObject.transform.localScale = new Vector3(originalScale+effectTime * originalScale *3f,
				originalScale+effectTime * originalScale *3f,1f);
		
			pickedObject.GetComponent<SpriteRenderer>().color = new Color(pickedObject.GetComponent<SpriteRenderer>().color.r,
				pickedObject.GetComponent<SpriteRenderer>().color.g,pickedObject.GetComponent<SpriteRenderer>().color.b, 
				1f-effectTime * 4f);
		
			if(effectTime > 0.25f)
			{
				effect= false;
				effectTime = 0;
				pickedObject.SetActive(false);
			}
		
		}
	}
}
