using UnityEngine;

/// <summary>
/// Keeps the point that position_distributor hands this soldier, and its slot number.
/// </summary>
public class enemy_attacking_1 : MonoBehaviour {
	public Transform next_pos;
	public int pos_no = -1;

	public void next_pos_is(Transform pos, int no){
		next_pos = pos;
		pos_no = no;
	}
}
