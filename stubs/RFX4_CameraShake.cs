// Stand-in for the effect pack's RFX4_CameraShake: on the main camera, enabling it shakes the
// camera for a moment, and then it turns itself off.
using System.Collections;
using UnityEngine;

public class RFX4_CameraShake : MonoBehaviour
{
	public float duration = 0.3f;
	public float strength = 0.1f;

	void OnEnable ()
	{
		StartCoroutine (Shake ());
	}

	IEnumerator Shake ()
	{
		Vector3 rest = transform.localPosition;
		for (float t = 0f; t < duration; t += Time.deltaTime) {
			transform.localPosition = rest + new Vector3 (Random.Range (-strength, strength), Random.Range (-strength, strength), 0f);
			yield return null;
		}
		transform.localPosition = rest;
		enabled = false;
	}
}
