/*
 * Deactivates its GameObject disable_after seconds after each time it is enabled.
 */
using UnityEngine;

public class diable_after : MonoBehaviour {

	public float disable_after = 1.5f;

	void OnEnable () {
		// The method is found by name, so renaming disable breaks this.
		Invoke ("disable", disable_after);
	}

	public void disable()
	{
		gameObject.SetActive (false);
	}
}
