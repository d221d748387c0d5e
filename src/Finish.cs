/*
 * When anything other than a player bullet clone enters this trigger, it calls Finish on the
 * WorldController object found at start.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

	private GameObject worldController;

	// Use this for initialization
	void Start () {
		worldController = GameObject.Find("WorldController");
	}

	
	void OnTriggerEnter2D(Collider2D coll){
		if (!coll.name.Equals("bullet_player(Clone)"))
		{
			worldController.GetComponent<WorldController>().Finish();
		}
	}
}
