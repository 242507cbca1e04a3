/*
 * Keeps the level's HUD objects and texts and, on each call from other scripts, turns one on or
 * off or rewrites one text; the rocket and coin texts read PlayerPrefs at the moment of the call,
 * and objective_no is the only state kept between calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game GUI (tagged ingamegui): crosshair and buttons, objectives, the end panels and the
/// texts for damage, coins and rockets.
/// </summary>
public class InGameGUI : MonoBehaviour {

	public GameObject cross_hair;
	public GameObject rocket_btn;
	public GameObject shoot_btn;
	public GameObject magic_btn;
	public GameObject rocket_warning;
	public GameObject[] objectives;
	public GameObject objective_done;
	public GameObject objective_panel;
	public Text objective_text;
	public GameObject fade_panel;
	public GameObject level_failed_panel;
	public GameObject level_complete_panel;
	public Text damage_text;
	public Text coins_text;
	public Text rockets_text;
	int objective_no;

	/// <summary>
	/// objective_no starts at 0 and is raised before use, so the first call shows objectives[1];
	/// once it reaches the array's length, calls change nothing.
	/// </summary>
	public void HighlightNextObjective(){
		objective_no++;
		if (objective_no < objectives.Length) {
			objectives [objective_no].SetActive (true);
		}
	}

	public void Objective_Completed(){
		objective_done.SetActive (true);
	}

	public void show_complete_objective_screen(string msg){
		objective_panel.SetActive (true);
		objective_text.text = msg;
	}

	public void StartFadeAtEnd(){
		fade_panel.SetActive (true);
	}

	public void rocket_finished(){
		// Shown at 0 or fewer rockets, a missing key counting as 0; with the two rockets Program
		// stores, it is hidden.
		rocket_warning.SetActive (PlayerPrefs.GetInt ("air_strike_count") <= 0);
	}

	public void rocket_warning_off(){
		rocket_warning.SetActive (false);
	}

	public void set_item_values(){
		rockets_text.text = PlayerPrefs.GetInt ("air_strike_count").ToString ();
	}

	public void off_shoot_button(){
		shoot_btn.SetActive (false);
	}

	public void on_shoot_button(){
		shoot_btn.SetActive (true);
	}

	public void player_dead(){
		level_failed_panel.SetActive (true);
	}

	public void player_won(){
		level_complete_panel.SetActive (true);
	}

	// Shows the damage the player has taken.
	public void health_changes(int damage){
		damage_text.text = damage.ToString ();
	}

	public void coins_increased(){
		coins_text.text = PlayerPrefs.GetInt ("total_coins").ToString ();
	}

	public void Refresh_Magic(){
		magic_btn.SetActive (true);
	}
}
