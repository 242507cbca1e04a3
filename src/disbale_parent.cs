/*
 * Detaches its object from the parent on start, making it a root object.
 */
using UnityEngine;

public class disbale_parent : MonoBehaviour {

	void Start () {
		transform.parent = null;
	}
}
