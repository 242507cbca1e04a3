using UnityEngine;
using System.Collections;

/// <summary>
/// Slows the game clock (tagged SoloMoManager) for a while.
/// </summary>
public class SlowMotion : MonoBehaviour {

	public float slow_scale = 0.3f;

	public void StartSlowMo(float duration){
		Time.timeScale = slow_scale;
		StopAllCoroutines ();
		StartCoroutine (restore_after (duration));
	}

	IEnumerator restore_after(float duration){
		// WaitForSeconds counts slowed time.
		yield return new WaitForSeconds (duration * slow_scale);
		Time.timeScale = 1f;
	}
}
