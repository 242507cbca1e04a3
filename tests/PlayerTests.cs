/*
 * Checks the player side of the game: level start placement, weapon slots filled from the
 * inventory, weapon cycling, reload, grenade and health. Every test builds a fresh world through
 * Scene, sets PlayerPrefs keys before Scene.Play so start-up code reads them, then asserts on
 * components and GUI objects. Private state of ShootBehaviour, its weapon slot list and active
 * slot index, is read by reflection through the two helpers below.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Level start, weapon inventory, weapon change, reload, grenade and the player's health.
public class PlayerTests
{
	/// <summary>
	/// xUnit makes a new instance per test, so every test starts from a cleared engine and reset
	/// statics.
	/// </summary>
	public PlayerTests () { Scene.New (); }

	/// <summary>
	/// Reads the private slot list; the tests index it by slot number, with null marking an empty
	/// slot.
	/// </summary>
	static List<InteractiveWeapon> Slots (ShootBehaviour player) { return Scene.Field<List<InteractiveWeapon>> (player, "weapons"); }

	static int Active (ShootBehaviour player) { return Scene.Field<int> (player, "activeWeapon"); }

	[Fact]
	public void Level_start_places_the_player_and_the_robot_and_arms_the_player ()
	{
		// Built unarmed, with the inventory component disabled, so any weapon found afterwards
		// comes from the level start, not the inventory.
		ShootBehaviour player = Scene.Player (false);
		// Set true beforehand so the last assertions show that level start clears it.
		player.GetComponent<ZipLineController> ().is_ziplining = true;
		// The tag is what the level start looks for; the position is expected to move to the fly
		// start point.
		GameObject robot = Scene.Make ("robot", default, null, "player_fly");
		array_start_pos level = Scene.Add<array_start_pos> ();
		level.player_start_pos = Scene.Make ("start", new Vector3 (1, 0, 2)).transform;
		level.player_fly_start_pos = Scene.Make ("fly start", new Vector3 (0, 5, 0)).transform;
		// A non-zero value, so the zero asserted after Play shows the level start resets it.
		PlayerPrefs.SetInt ("TankExplosives", 3);
		Scene.Play ();
		Assert.Equal (0, PlayerPrefs.GetInt ("TankExplosives"));
		Assert.Equal (new Vector3 (1, 0, 2), player.transform.position);
		Assert.Equal (new Vector3 (0, 5, 0), robot.transform.position);
		Assert.False (player.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (player.GetComponent<ZipLineController> ().enabled);
		Assert.False (player.GetComponent<ZipLineController> ().is_ziplining);
		// Even unarmed, the pistol lands in slot 1 at level start.
		Assert.Equal ("pistol", Slots (player)[1].label);
	}

	[Fact]
	public void A_zipline_level_leaves_the_player_on_the_line_unarmed ()
	{
		ShootBehaviour player = Scene.Player (false);
		array_start_pos level = Scene.Add<array_start_pos> ();
		level.is_zipline_level = true;
		level.isFlyLevel = false;
		level.player_start_pos = Scene.Make ("start", new Vector3 (1, 0, 2)).transform;
		Scene.Play ();
		Assert.Equal (new Vector3 (1, 0, 2), player.transform.position);
		Assert.True (player.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (player.GetComponent<ZipLineController> ().enabled);
		// Slot 1 is still empty here, unlike the plain level start above.
		Assert.Null (Slots (player)[1]);
	}

	[Fact]
	public void The_inventory_hands_the_launcher_and_the_chosen_weapon_to_the_player ()
	{
		// Selects weapon 2, the rifle, which the inventory puts into slot 2 and makes active.
		PlayerPrefs.SetInt ("ist_weapon_no", 2);
		ShootBehaviour player = Scene.Player ();
		Scene.Play ();
		List<InteractiveWeapon> slots = Slots (player);
		Assert.Equal ("launcher", slots[3].label);
		Assert.Equal ("rifle", slots[2].label);
		// With the rifle chosen, slot 1 stays empty.
		Assert.Null (slots[1]);
		Assert.Equal (2, Active (player));
		Assert.True (slots[2].gameObject.activeSelf);
		// Only the active weapon's object is shown; the launcher in slot 3 is hidden.
		Assert.False (slots[3].gameObject.activeSelf);
		Assert.Equal ("RightHand", slots[2].transform.parent.name);
		// The held weapon takes its local position from the idle pose at index 1.
		Assert.Equal (player.gunsIdle[1].localPosition, slots[2].transform.localPosition);
	}

	[Fact]
	public void The_rocket_button_cycles_the_slots_and_shows_the_rocket_button_on_the_launcher ()
	{
		ShootBehaviour player = Scene.Player (false);
		player_weapon_inventory inventory = player.GetComponent<player_weapon_inventory> ();
		Scene.Play ();
		// Inventory indices 3, 1 and 0 are the launcher, rifle and pistol, so slots 1 to 3 are all
		// filled and cycling visits each in turn.
		foreach (int i in new[] { 3, 1, 0 })
			player.AddWeapon (Object.Instantiate (inventory.weapons[i], player.transform));
		Assert.Equal (1, Active (player));
		player.change_weapon_custom ();
		Assert.Equal (2, Active (player));
		// With strikes left, reaching the launcher shows the rocket button and keeps the warning
		// hidden.
		PlayerPrefs.SetInt ("air_strike_count", 3);
		player.change_weapon_custom ();
		Assert.Equal (3, Active (player));
		Assert.True (Scene.Gui.rocket_btn.activeSelf);
		Assert.False (Scene.Gui.rocket_warning.activeSelf);
		player.change_weapon_custom ();
		Assert.Equal (2, Active (player));
		Assert.False (Scene.Gui.rocket_btn.activeSelf);
		Assert.True (Slots (player)[2].gameObject.activeSelf);
		Assert.False (Slots (player)[3].gameObject.activeSelf);
		// With no strikes left, a later change shows the warning instead.
		PlayerPrefs.SetInt ("air_strike_count", 0);
		player.change_weapon_custom ();
		Assert.True (Scene.Gui.rocket_warning.activeSelf);
	}

	[Fact]
	public void A_weapon_change_skips_empty_slots ()
	{
		ShootBehaviour player = Scene.Player ();
		Scene.Play ();
		// Default prefs give the pistol in slot 1 and an empty slot 2, so the change goes straight
		// to slot 3.
		player.change_weapon_custom ();
		Assert.Equal (3, Active (player));
		player.change_weapon_custom ();
		Assert.Equal (3, Active (player));
		Assert.False (Scene.Gui.rocket_btn.activeSelf);
	}

	[Fact]
	public void Reload_starts_only_when_the_weapon_takes_it_and_one_grenade_waits_for_Stop_Waiting ()
	{
		ShootBehaviour player = Scene.Player ();
		Scene.Play ();
		InteractiveWeapon pistol = Slots (player)[1];
		Animator anim = player.GetComponent<Animator> ();
		// With a full magazine, reload is refused: no animator flag and no sound.
		player.reload ();
		Assert.False (anim.GetBool ("Reload"));
		Assert.Empty (player.GetComponent<AudioSource> ().played);
		// A one-round magazine: the first Shoot succeeds, the second fails and starts the reload
		// with its sound.
		pistol.mag = 1;
		pistol.ResetBullets ();
		Assert.True (pistol.Shoot ());
		Assert.False (pistol.Shoot ());
		Assert.True (anim.GetBool ("Reload"));
		Assert.Contains (pistol.reloadSound, player.GetComponent<AudioSource> ().played);
		player.EndReloadWeapon ();
		Assert.False (anim.GetBool ("Reload"));
		Assert.True (pistol.Shoot ());
		player.ThrowGrenade ();
		Assert.True (anim.GetBool ("Grenade"));
		// Clearing the flag by hand shows the second throw is held back by the player's waiting
		// state, not by the animator.
		anim.SetBool ("Grenade", false);
		player.ThrowGrenade ();
		Assert.False (anim.GetBool ("Grenade"));
		// Only Stop_Waiting lets the next grenade through.
		player.Stop_Waiting ();
		player.ThrowGrenade ();
		Assert.True (anim.GetBool ("Grenade"));
	}

	[Fact]
	public void The_player_takes_hits_while_shooting_and_dies_at_total_health ()
	{
		PlayerPrefs.SetInt ("ist_weapon_no", 2);
		ShootBehaviour player = Scene.Player ();
		player_damage_controller health = player.GetComponent<player_damage_controller> ();
		Scene.Play ();
		// Total health is 150, so 100 then 50 more reaches it; the text counts damage taken.
		Assert.Equal (150f, health.total_health);
		Assert.Equal ("0", Scene.Gui.damage_text.text);
		player.isShooting = true;
		// SendMessage reaches the damage handler on another component of the same object.
		player.SendMessage ("TakeDamage", 100);
		Assert.Equal ("100", Scene.Gui.damage_text.text);
		Assert.True (health.IsAlive);
		// A hit turns on the camera shake; it is expected to be off again 30 frames after death.
		Assert.True (Camera.main.GetComponent<RFX4_CameraShake> ().enabled);
		Assert.False (Scene.Gui.level_failed_panel.activeSelf);
		health.make_damage (50f);
		Assert.True (player.GetComponent<Animator> ().GetBool ("die"));
		Assert.True (Scene.Gui.level_failed_panel.activeSelf);
		Scene.Run (30);
		Assert.False (Camera.main.GetComponent<RFX4_CameraShake> ().enabled);
	}

	[Fact]
	public void Hits_count_only_while_shooting_and_armour_takes_them_instead ()
	{
		ShootBehaviour player = Scene.Player ();
		player_damage_controller health = player.GetComponent<player_damage_controller> ();
		Scene.Play ();
		// Not shooting yet, so this hit leaves Health at 0.
		health.TakeDamage (30);
		Assert.Equal (0, health.Health);
		player.isShooting = true;
		// After the medic kit, a hit still shows 30 in the text while Health stays 0, and the
		// armour particle, the explosion prefab, is spawned once.
		health.use_medic_kit ();
		health.TakeDamage (30);
		Assert.Equal (0, health.Health);
		Assert.Equal ("30", Scene.Gui.damage_text.text);
		Assert.Equal (1, Scene.Count ("explosion"));
	}
}
