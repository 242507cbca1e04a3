/*
 * Shows one randomly chosen panel at a time, switching every five seconds while enabled. Panels
 * can open a store page for a package id.
 */
using UnityEngine;
using System.Collections;

public class custom_ad_panel : MonoBehaviour {

	public	GameObject[]	panels;

	void OnEnable ()
	{
		StartCoroutine (make_panel_on_off ());
	}

	/// <summary>
	/// Each pass restarts itself, so the loop runs until OnDisable stops all coroutines; the same
	/// panel can come up twice in a row.
	/// </summary>
	IEnumerator make_panel_on_off()
	{
		int rand = Random.Range (0, panels.Length);
		off_all_panels ();
		panels [rand].SetActive (true);
		yield return new WaitForSeconds (5f);
		StartCoroutine (make_panel_on_off ());
	}

	public void off_all_panels()
	{
		foreach (GameObject panel in panels) {
			panel.SetActive (false);
		}
	}

	public void open_link(string pkg_id)
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + pkg_id);
	}

	void OnDisable ()
	{
		StopAllCoroutines ();
	}
}
