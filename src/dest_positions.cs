using UnityEngine;

/// <summary>
/// The attacking points of the level (tagged dest_pos).
/// </summary>
public class dest_positions : MonoBehaviour {
	public Transform[] dest_pos;
}
