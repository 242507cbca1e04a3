/*
 * Shows a weapon's stored clip-size level as active blip objects and shows the price of the next
 * upgrade. Awake seeds the key "weapon_<n>_clipsize" with initial_value, and each enable reads it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class clip_size_controller : MonoBehaviour {

	public GameObject[] blips;
	public Text upgrade_price_text;
	public int[] upgrade_prices;
	public GameObject upgrade_btn;
	string weapon_name;
	public int weapon_number=1;
	public int initial_value=1;
	public int final_value=3;

	void Awake(){
		weapon_name = weapon_number.ToString ();
		set_player_prefs ();
	}

	void Start () {
	
	}


	void OnEnable () {
		activate_blips ();
	}


	public void set_player_prefs(){
		if (!PlayerPrefs.HasKey ("weapon_" + weapon_name + "_clipsize")) {
			PlayerPrefs.SetInt ("weapon_" + weapon_name + "_clipsize", initial_value);		
							}
		}



	public void activate_blips(){
		int ist = PlayerPrefs.GetInt ("weapon_" + weapon_name + "_clipsize");
		// The loop starts at 1, so blips[0] is never toggled. Blip i is shown when i is at most
		// the level.
		for(int i=1; i < blips.Length; i ++){
			if(i <= ist){
				blips[i].SetActive(true);
			}else{
				blips[i].SetActive(false);
			}
		}

		// The price shown is for the next level. At level 2 it reads upgrade_prices[3], so that
		// array needs final_value + 1 entries.
		if (ist < final_value) {
			upgrade_btn.SetActive(true);
			++ist;
		
			upgrade_price_text.text = upgrade_prices[ist].ToString();
		}else {
				upgrade_btn.SetActive(false);
				upgrade_price_text.text = string.Empty;
		}
	}
}
