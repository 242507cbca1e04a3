/*
 * Spins the object every frame about the axis named by the string rotate_along: "y", "x", "z",
 * "-x" or "-z".
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	public string rotate_along = "y";
	public float speed = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
			// The y case turns speed degrees per frame. The other cases scale by deltaTime, so at
			// speed 10 they turn 10 degrees per second.
			if (rotate_along == "y") {
					transform.Rotate (0, speed, 0);
			} else if (rotate_along == "x") {
					transform.Rotate (speed * Time.deltaTime, 0, 0);
			} else if (rotate_along == "z") {
					transform.Rotate (0, 0, speed * Time.deltaTime);
			} else if (rotate_along == "-z") {
					transform.Rotate (0, 0, -speed * Time.deltaTime);
			} else if (rotate_along == "-x") {
					transform.Rotate (-speed * Time.deltaTime, 0, 0);
			}  else {
				// Any other string only logs this message, once per frame.
				print ("please! check your cordinate for rotating for "+gameObject.name);
			}
	}
}
