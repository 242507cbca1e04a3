/*
 * Turns the object to face the current waypoint in position. Every fifth frame it checks whether
 * the object is within 0.2 units of that waypoint; if so, it pauses and advances the target one
 * frame later.
 */
using UnityEngine;
using System.Collections;

public class moving_car_script : MonoBehaviour {
	public Transform[] position;
	Transform target_transform;
	int counter;
	public float speed =10f;
	bool stop_for_seconds;
	int i=0;
	
	void Start () {
		target_transform = position [i];

	}
	
	// Update is called once per frame
	void Update () {
		if (!stop_for_seconds) {
						
						transform.LookAt (target_transform);

						counter++;
						// The distance check runs on every fifth unpaused frame, not every frame.
						if (counter >= 5) {
								counter = 0;
								float dist = Vector3.Distance (transform.position, target_transform.position);
								if (dist <= 0.2f) {

										StartCoroutine (wait_and_assign ());
										// The pause flag blocks Update until assign_pos clears it.
										stop_for_seconds = true;
								}
						}
				}

	}
	
	IEnumerator wait_and_assign(){
		yield return null;
		assign_pos ();
	}
	
	public void assign_pos(){
		if(target_transform ==  position[i] ){
			i++;	
			// At the end of the array the order is reversed in place and i resets. With A,B,C,
			// reaching C gives C,B,A with target C again, and the next arrival moves on to B, so
			// the route runs back.
			if(i>= position.Length){
				i =0;
				// make the tranform lineup as same order it was before
				for (int j = 0; j < position.Length / 2; j++) {
					Transform t = position[j];
					position[j] = position[position.Length - j - 1];
					position[position.Length - j - 1] = t;
				}
			}
			target_transform = position[i];
			
		}
		stop_for_seconds =false;
	}
	
	void OnDestroy(){
		StopCoroutine ("wait_and_assign");
	}
}
