using UnityEngine;

/// <summary>
/// Where a move_toward worker works: when it arrives it works for working_time, then climbs on
/// to its next point.
/// </summary>
public class work_place : MonoBehaviour {

	public move_toward worker;
	public float working_time = 3f;

	public void start_working(){
		Invoke ("stop_working", working_time);
	}

	void stop_working(){
		worker.GetComponent<Animator> ().SetBool ("work", false);
		worker.GetComponent<Animator> ().SetBool ("climb", true);
		worker.set_target ();
	}
}
