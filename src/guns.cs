/*
 * Shows either the locked or the unlocked object for a weapon, based on the PlayerPrefs flag
 * "weapons_unlocked_<n>". Awake creates the flag as 0 when it is missing and forces weapon 1 to 1.
 * The display refreshes on every enable.
 */
using UnityEngine;

public class guns : MonoBehaviour {

	public GameObject locked_obj;
	public GameObject unlocked_obj;
	string weapon_string;
	public int this_weapon_no =1;
	int max_upgrade_limit = 5;

	void Awake(){
		weapon_string = this_weapon_no.ToString ();
		set_player_prefs ();
	}

	void Start () {
	
	}
	

	void OnEnable () {
		activate_lock_unlock ();
	}



	public void set_player_prefs(){
		if (!PlayerPrefs.HasKey ("weapons_unlocked_" + weapon_string)) {
						PlayerPrefs.SetInt ("weapons_unlocked_" + weapon_string, 0);
				}
		// this line of code only needs to be used once when opening this first time
		if (this_weapon_no == 1) {
						PlayerPrefs.SetInt ("weapons_unlocked_" + weapon_string, 1);
				}
	}

	

	public void activate_lock_unlock(){
		// Only an exact 0 counts as locked; any other stored value shows the unlocked object.
		if (PlayerPrefs.GetInt ("weapons_unlocked_" + weapon_string) == 0) {
			locked_obj.SetActive(true);
			unlocked_obj.SetActive(false);
				} else {
			locked_obj.SetActive(false);
			unlocked_obj.SetActive(true);
				}
	}

}
