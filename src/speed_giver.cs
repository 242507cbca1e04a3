/*
 * Stores a speed and four flags as inspector data, with no behaviour.
 */
using UnityEngine;

public class speed_giver : MonoBehaviour {
	public float speed=3f;
	public bool can_alert;
	public bool can_fail_level;
	public bool interjection_point;
	public bool is_action_point;
}
