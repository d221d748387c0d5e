using UnityEngine;

public class AddCoins : MonoBehaviour {

	private float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counts unscaled seconds, so the popup lasts about one real second even under slow
		// motion.
		time += Time.deltaTime/Time.timeScale;
		if(time>1)
		{
			if(gameObject != null)
			{
				Destroy(gameObject);
			}
		}
	
	}
}
