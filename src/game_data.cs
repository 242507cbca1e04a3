using UnityEngine;

/// <summary>
/// Game data shared by every scene: the chosen weapon and the clip size of the shop.
/// </summary>
public class game_data {

	static game_data instance;
	public int ist_clip_size;

	public static game_data Instance {
		get {
			if (instance == null) {
				instance = new game_data ();
			}
			return instance;
		}
	}

	/// <summary>
	/// The chosen weapon's number, 1-based; 1 when none is stored.
	/// </summary>
	public int get_ist_weapon_no(){
		return PlayerPrefs.GetInt ("ist_weapon_no", 1);
	}
}
