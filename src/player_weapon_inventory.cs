/*
 * When the object starts, spawns two weapons as its children and marks each as taken.
 */
using UnityEngine;

public class player_weapon_inventory : MonoBehaviour
{
	public InteractiveWeapon[] weapons;

	private InteractiveWeapon obj;

	private void Start()
	{
		obj = Instantiate(weapons[3], transform);
		obj.take_weapon = true;
		// The stored weapon number counts from one, so a value of 1 selects weapons[0].
		obj = Instantiate(weapons[game_data.Instance.get_ist_weapon_no() - 1], transform);
		obj.take_weapon = true;
	}
}
