/*
 * Lowers the player's energy through WorldController when this body collides, by an amount that
 * depends on the speed lost in the hit.
 */
using UnityEngine;

public class DetectorDriver : MonoBehaviour 
{
	GameObject worldController;
	Rigidbody2D rigidBody;

	float lastSpeed;
	public float collisionTime;

	float speed1;
	float speed2;

	// Use this for initialization
	void Start () 
	{
		worldController = GameObject.Find ("WorldController");
		rigidBody = transform.GetComponent<Rigidbody2D> ();
	
	}
	// Update is called once per frame
	void Update () 
	{
		if (worldController.GetComponent<WorldController> ().gameStarted == true && !PlayerPrefsManager.instance.pause) 
		{
			collisionTime += Time.deltaTime / Time.timeScale; //prevent multiple collisions, happens sometimes
			lastSpeed = Mathf.Abs(rigidBody.velocity.x) + Mathf.Abs(rigidBody.velocity.y);
		}
	}
	void OnCollisionEnter2D(Collision2D coll) 
	{
			// Hits within 0.2 s of the last counted one are ignored. Example: speed falling from
			// 10 to 4 costs 2 + 6 × 0.8 = 6.8, and a hit that gains speed costs 2.
			if (collisionTime > 0.2f) {

				collisionTime=0;
				speed1 = lastSpeed;
				speed2 = Mathf.Abs (rigidBody.velocity.x) + Mathf.Abs (rigidBody.velocity.y);
				float speed = speed1-speed2;
				if (speed < 0)
				{
					speed = 0;
				}
				worldController.GetComponent<WorldController> ().DecreaseEnergy (2+(speed)*0.8f);
			}
	}
}
