/*
 * Each frame, works out whether the target is to the right (1), left (-1) or neither (0) of this
 * object's forward axis, and prints the result.
 */
using UnityEngine;

public class LeftRightTest : MonoBehaviour {

	public Transform target;
	public float dirNum;

	// Update is called once per frame
	void Update () {
		Vector3 dirToTarget = target.position - transform.position;

		dirNum = AngleDir(transform.forward, dirToTarget, transform.up);
		print (dirNum);
	}



	float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		// The cross product of forward and target direction points along up when the target is on
		// the right, so its dot with up gives the side.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);

		if(dir >0f){
			return 1f;
		}else if(dir<0f){
			return  -1f;
		}else{
			return 0f;
		}
	}
}
