/*
 * Forwards each physics step of contact with objects tagged Head, Rearwheel or Frontwheel to the
 * matching WorldController handler.
 */
using UnityEngine;

public class GroundCollision : MonoBehaviour
{

    private GameObject worldController;

    // Use this for initialization
    void Start()
    {
        worldController = GameObject.Find("WorldController");

    }
    void OnCollisionStay2D(Collision2D coll)
    {

        // Contacts with any other tag are ignored.
        if (coll.gameObject.tag == "Head")
        {
            worldController.GetComponent<WorldController>().HeadCollides();
        }
        if (coll.gameObject.tag == "Rearwheel")
        {
            worldController.GetComponent<WorldController>().RearWheelCollides();
        }
        if (coll.gameObject.tag == "Frontwheel")
        {
            worldController.GetComponent<WorldController>().FrontWheelCollides();
        }
    }
}
