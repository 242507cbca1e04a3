using System;
using UnityEngine;

public class player_weapon_inventory : MonoBehaviour
{
	public InteractiveWeapon[] weapons;

	private InteractiveWeapon obj;

	private void Start()
	{
		obj = UnityEngine.Object.Instantiate(weapons[3], base.transform);
		obj.take_weapon = true;
		int num = game_data.Instance.get_ist_weapon_no();
		// Saved weapon number is 1-based; shift to a 0-based array index.
		num--;
		obj = UnityEngine.Object.Instantiate(weapons[num], base.transform);
		obj.take_weapon = true;
	}
}
