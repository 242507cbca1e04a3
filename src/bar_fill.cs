/*
 * Seeds a per-weapon PlayerPrefs level with initial_value when missing. On each enable, shows that
 * level as an image fill and copies it into game_data.
 */
using UnityEngine;
using UnityEngine.UI;

public class bar_fill : MonoBehaviour {

	public Image bar_image;
	public string inventory_name;
	string weapon_name;
	public int weapon_number=1;
	public int initial_value=1;
	public int final_value=3;

	void Awake(){
		string setting_string = weapon_number.ToString ();
		// Key shape: weapon 2 with inventory name "ammo" gives "weapon_2_ammo".
		weapon_name = "weapon_" + setting_string + "_" + inventory_name;
		set_player_prefs ();
	}

	void Start () {
	
	}


	void OnEnable () {
		fill_bar ();
	}


	public void set_player_prefs(){
		if (!PlayerPrefs.HasKey (weapon_name)) {
			PlayerPrefs.SetInt(weapon_name,initial_value);
		}
	}



	public void fill_bar(){
			int ist = PlayerPrefs.GetInt(weapon_name);
			game_data.Instance.ist_clip_size = ist;
			// Each level fills a fifth of the bar, so a stored 3 gives 0.6.
			bar_image.fillAmount = (ist)*0.20f;
	}
}
