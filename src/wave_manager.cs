using UnityEngine;

/// <summary>
/// The level's enemy waves (tagged env): once no soldier tagged AI is left, the next wave comes,
/// and after the last one the level is won.
/// </summary>
public class wave_manager : MonoBehaviour {

	public GameObject[] waves;
	int wave_no;

	public void CheckForWaves(){
		if (GameObject.FindGameObjectsWithTag ("AI").Length > 0) {
			return;
		}
		if (wave_no < waves.Length) {
			waves [wave_no].SetActive (true);
			wave_no++;
		} else {
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("player_won");
		}
	}
}
