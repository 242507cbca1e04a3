/*
 * Moves the object toward waypoint f of moving_positions. Within 2 units it stops, switches the
 * animator from climb to work, and sends start_working to its parent. set_target advances f, or at
 * the last point resets f to 0 and stays still.
 */
using UnityEngine;

public class move_toward : MonoBehaviour {

	public Transform[] moving_positions;
	 public float speed=0.5f;
	 int f=0;
	 bool is_moving;
	void Start () {
		// Start advances f from 0, so the first walk heads to moving_positions[1].
		set_target ();
	}


	void OnEnable(){
	}
	// Update is called once per frame
	void Update () {
		if (is_moving) {

			float step = speed *Time.deltaTime; 
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,moving_positions[f].position,step);


			float distance = Vector3.Distance(gameObject.transform.position,moving_positions[f].position);

			if(distance<= 2f){

				is_moving =false;
				GetComponent<Animator>().SetBool("climb",false);
				GetComponent<Animator>().SetBool("work",true);
				// Requires a parent transform; the parent is expected to answer start_working.
				gameObject.transform.parent.SendMessage("start_working");
			}

		}

	}

	public void set_target(){
		if(f >= (moving_positions.Length - 1)){
			is_moving =false;
			f=0;
		}else{
			f++;
			is_moving=true;
		}
	}
}
