/*
 * Deactivates the coin when an object named "bullet_player(Clone)" enters its trigger.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name.Equals("bullet_player(Clone)"))
        {
            gameObject.SetActive (false);
        }
    }

}
