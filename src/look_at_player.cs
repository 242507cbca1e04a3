using UnityEngine;

public class look_at_player : MonoBehaviour {

	Transform player;

	// Use this for initialization
	void Start () {
		// An object tagged Player must exist when Start runs.
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

		Quaternion dir = Quaternion.LookRotation (player.position - transform.position);

		// Fixed 0.1 blend each frame, so turning speed depends on the frame rate.
		transform.rotation = Quaternion.Slerp (transform.rotation, dir, 0.1f);
	}
}
