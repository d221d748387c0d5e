/*
 * Declares an empty MonoBehaviour that adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreen : MonoBehaviour {

}
