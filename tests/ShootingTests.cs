/*
 * Checks firing from cover, bullet holes, shot counts per weapon mode, rockets and what they hit,
 * the tank objective, and chest and arm turning while aiming. Tests build a player with
 * Scene.Player, place walls and soldiers, press the fire button with Scene.Hold and step frames,
 * then check health, spawned objects by tag, sounds and animator flags. Rockets are fired directly
 * with Fire, skipping the player's aim, to test impact alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnrealFPS.AI;
using Xunit;

// Shooting from cover, rockets and their impact, the tank objective and the aim adjustments.
public class ShootingTests
{
	public ShootingTests () { Scene.New (); }

	static GameObject Wall (Vector3 position, string tag = "Untagged")
	{
		// A collider is added so shots and rockets have something to hit.
		GameObject wall = Scene.Make ("wall", position, null, tag);
		wall.AddComponent<Collider> ();
		return wall;
	}

	[Fact]
	public void Holding_Action4_in_cover_zooms_waits_and_shoots_the_soldier ()
	{
		ShootBehaviour player = Scene.Player ();
		// Straight ahead of the camera at eye height, so a held shot goes into the soldier.
		AIHealth soldier = Scene.Soldier (new Vector3 (0, 1.6f, 10));
		Scene.Play ();
		Animator anim = player.GetComponent<Animator> ();
		Scene.Hold (true);
		Scene.Run (15);
		Assert.True (anim.GetBool ("Aim"));
		// After 15 frames the player is aiming but has not fired; 5 more frames bring one shot of
		// 15 damage, from 40 to 25.
		Assert.Equal (40, soldier.Health);
		Scene.Run (5);
		Assert.Equal (25, soldier.Health);
		Assert.True (soldier.GetComponent<AIBehaviour> ().I_am_Alerted);
		Assert.Equal (1, Scene.Count ("sparks"));
		Assert.True (player.muzzleFlash.activeSelf);
		Assert.Single (player.GetComponent<AudioSource> ().played);
		Scene.Hold (false);
		Scene.Run ();
		// Releasing the button ends the aim on the next frame.
		Assert.False (anim.GetBool ("Aim"));
	}

	[Fact]
	public void A_shot_leaves_a_bullet_hole_on_a_wall ()
	{
		Scene.Player ();
		GameObject wall = Wall (new Vector3 (0, 1.6f, 10));
		Scene.Play ();
		Scene.Hold (true);
		Scene.Run (20);
		Transform hole = wall.transform.GetChild (0);
		Assert.Equal ("BulletHole", hole.name);
		// The hole's collider is off, so later shots pass it and hit the wall.
		Assert.False (hole.GetComponent<Collider> ().enabled);
	}

	[Theory]
	[InlineData (1, 1)]
	[InlineData (2, 12)]
	[InlineData (3, 3)]
	public void Holding_fire_repeats_by_the_weapon_mode (int weaponNo, int shots)
	{
		PlayerPrefs.SetInt ("ist_weapon_no", weaponNo);
		ShootBehaviour player = Scene.Player ();
		Wall (new Vector3 (0, 1.6f, 10));
		Scene.Play ();
		Scene.Hold (true);
		Scene.Run (150);
		// The inventory array is zero-based while ist_weapon_no starts at 1, so weapon 2 is index
		// 1.
		AudioClip shot = player.GetComponent<player_weapon_inventory> ().weapons[weaponNo - 1].shotSound;
		Assert.Equal (shots, player.GetComponent<AudioSource> ().played.FindAll (c => c == shot).Count);
	}

	[Fact]
	public void A_rocket_spends_an_air_strike_and_flies_to_the_hit_until_none_are_left ()
	{
		PlayerPrefs.SetInt ("air_strike_count", 1);
		ShootBehaviour player = Scene.Player ();
		GameObject wall = Wall (new Vector3 (0, 1.6f, 50));
		// A radius of 3 makes the hit point on the wall surface, 3 units from its centre, which
		// the rocket's target is checked against.
		wall.GetComponent<Collider> ().radius = 3f;
		Scene.Play ();
		// From the pistol in slot 1, the change skips the empty slot 2 and arms the launcher in
		// slot 3.
		player.change_weapon_custom ();
		InteractiveWeapon launcher = Scene.Field<List<InteractiveWeapon>> (player, "weapons")[3];
		Scene.Hold (true);
		Scene.Run (20);
		Assert.Equal (0, PlayerPrefs.GetInt ("air_strike_count"));
		Assert.Equal ("0", Scene.Gui.rockets_text.text);
		player_bullet_mover rocket = GameObject.FindGameObjectWithTag ("rocket").GetComponent<player_bullet_mover> ();
		Assert.Same (wall, rocket.target_object);
		Assert.Equal (3f, Vector3.Distance (rocket.target, wall.transform.position), 3);
		// The missile model is hidden after firing until EndReloadWeapon shows it again.
		Assert.False (launcher.rocket_missile.activeSelf);
		player.EndReloadWeapon ();
		Assert.True (launcher.rocket_missile.activeSelf);
		Assert.False (Scene.Gui.rocket_warning.activeSelf);
		// Releasing and pressing again makes a new shot; with no strikes left it shows the
		// warning.
		Scene.Hold (false);
		Scene.Run ();
		Scene.Hold (true);
		Scene.Run (20);
		Assert.True (Scene.Gui.rocket_warning.activeSelf);
		Assert.Equal (2, Scene.Count ("rocket"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void A_miss_away_from_the_origin_draws_the_tracer_ahead (bool rocket)
	{
		PlayerPrefs.SetInt ("air_strike_count", 1);
		ShootBehaviour player = Scene.Player ();
		// Far from the origin with nothing to hit, the tracer is still expected to point ahead
		// along +z.
		player.transform.position = new Vector3 (1000, 0, 0);
		player.shot.tag = "shot";
		// The template is deactivated, and FindGameObjectWithTag finds only active objects, so the
		// one found is the copy spawned by the shot.
		player.shot.SetActive (false);
		Scene.Play ();
		if (rocket)
			player.change_weapon_custom ();
		Scene.Hold (true);
		Scene.Run (20);
		Assert.True (GameObject.FindGameObjectWithTag ("shot").transform.forward.z > 0.99f);
	}

	static player_bullet_mover Fire (ShootBehaviour player, GameObject at)
	{
		// Spawned at the origin with its target set by hand, bypassing the player's aim.
		player_bullet_mover rocket = Object.Instantiate (player.rocket_bullet, Vector3.zero, Quaternion.identity).GetComponent<player_bullet_mover> ();
		rocket.target_object = at;
		rocket.target = at.transform.position;
		return rocket;
	}

	[Fact]
	public void A_rocket_on_concrete_explodes_and_damages_the_soldiers_by_distance ()
	{
		ShootBehaviour player = Scene.Player ();
		Scene.Env ();
		GameObject wall = Wall (new Vector3 (0, 0, 10), "Concrete");
		AIHealth near = Scene.Soldier (new Vector3 (2, 0, 10)), mid = Scene.Soldier (new Vector3 (6, 0, 10)), far = Scene.Soldier (new Vector3 (20, 0, 10));
		Scene.Play ();
		player_bullet_mover rocket = Fire (player, wall);
		Scene.Run (20);
		// The rocket is destroyed on impact and one explosion is spawned.
		Assert.False (rocket);
		Assert.Equal (1, Scene.Count ("explosion"));
		// From 40 health, the soldier 2 units from the impact loses 1000 and the one 6 units away
		// loses 50; the one 20 units away loses nothing but is still alerted.
		Assert.Equal (-960, near.Health);
		Assert.Equal (-10, mid.Health);
		Assert.Equal (40, far.Health);
		Assert.True (far.GetComponent<AIBehaviour> ().I_am_Alerted);
	}

	[Fact]
	public void A_rocket_explodes_a_barrel_and_kills_the_soldier_it_hits ()
	{
		ShootBehaviour player = Scene.Player ();
		Scene.Env ();
		on_barrel_explode barrel = Scene.Add<on_barrel_explode> (new Vector3 (-10, 0, 10), "explosion_barrel");
		barrel.explosion_particles = Scene.Boom;
		AIHealth soldier = Scene.Soldier (new Vector3 (10, 0, 10));
		Scene.Play ();
		Fire (player, barrel.gameObject);
		Fire (player, soldier.gameObject);
		// One rocket targets an untagged wall, another a wall destroyed before it lands; both
		// rockets are expected to be gone after 20 frames.
		player_bullet_mover untagged = Fire (player, Wall (new Vector3 (0, 0, -10))), gone = Fire (player, Wall (new Vector3 (0, 0, -5)));
		Object.Destroy (gone.target_object);
		Scene.Run (20);
		Assert.False (barrel);
		Assert.False (soldier);
		// Killing the soldier lowers the enemy count from 2 to 1.
		Assert.Equal (1, player.totalEnemiesInEnvironment);
		Assert.False (untagged);
		Assert.False (gone);
	}

	static GameObject Tank (bool planted)
	{
		GameObject tank = Scene.Make ("tank", default, null, "Tank");
		Scene.Make ("hull", default, tank);
		Scene.Make ("turret", default, tank);
		// The explosives child's active state marks whether the tank is planted.
		Scene.Make ("explosives", default, tank).SetActive (planted);
		return tank;
	}

	[Fact]
	public void Tanks_explode_once_no_soldier_is_left_and_all_are_planted ()
	{
		ShootBehaviour player = Scene.Player ();
		player.Explosion_Effect = Scene.Boom;
		AIHealth soldier = Scene.Soldier (new Vector3 (0, 0, 50));
		GameObject planted = Tank (true), bare = Tank (false);
		Scene.Play ();
		player.ExplodeTanks ();
		Assert.Equal ("Kill all the enemies first to complete the objective", Scene.Gui.objective_text.text);
		// Destroy takes effect at the end of the frame, so a frame is run before the next check.
		Object.Destroy (soldier.gameObject);
		Scene.Run ();
		player.ExplodeTanks ();
		Assert.Equal ("Implant All Tanks First, Then Explode Them All At Once", Scene.Gui.objective_text.text);
		// Only with this static set does the explosion go ahead; the second call adds no second
		// explosion.
		ObjectiveAchieved.Can_Explode_Tanks = true;
		player.ExplodeTanks ();
		player.ExplodeTanks ();
		Assert.False (planted.activeSelf);
		Assert.True (bare.activeSelf);
		Assert.Equal (1, Scene.Count ("explosion"));
		Assert.Equal (1, GameManager.soldier_killed);
		Assert.True (Scene.Gui.objective_done.activeSelf);
		Assert.True (Scene.Gui.objectives[1].activeSelf);
		Assert.False (Scene.Gui.objectives[2].activeSelf);
		// The level complete panel appears between 95 and 105 frames after the explosion.
		Scene.Run (95);
		Assert.False (Scene.Gui.level_complete_panel.activeSelf);
		Scene.Run (10);
		Assert.True (Scene.Gui.level_complete_panel.activeSelf);
		player.EndExplosivePlantingCutScene ();
		Assert.True (Scene.Gui.fade_panel.activeSelf);
	}

	[Fact]
	public void Aiming_turns_the_chest_to_the_camera_pitch_unless_the_aim_is_blocked ()
	{
		ShootBehaviour player = Scene.Player ();
		Scene.Play ();
		Animator anim = player.GetComponent<Animator> ();
		Transform chest = anim.GetBoneTransform (HumanBodyBones.Chest);
		// A camera pitch of 20 gives a chest pitch of 28 while aiming.
		Camera.main.transform.localRotation = Quaternion.Euler (20, 0, 0);
		player.GetComponent<AimBehaviour> ().zoom ();
		Scene.Run ();
		Assert.Equal (28f, chest.eulerAngles.x, 2);
		Assert.False (anim.GetBool ("BlockedAim"));
		// A small collider just in front of the chest blocks the aim, which sets BlockedAim and
		// leaves the chest unturned.
		Scene.Make ("post", new Vector3 (0, 1.46f, 0.38f)).AddComponent<Collider> ().radius = 0.1f;
		Scene.Run ();
		Assert.True (anim.GetBool ("BlockedAim"));
		Assert.Equal (0f, chest.eulerAngles.x, 2);
	}

	[Fact]
	public void Late_update_turns_the_cover_hand_and_the_short_gun_arm ()
	{
		ShootBehaviour player = Scene.Player ();
		player.RightHandCover = new Vector3 (0, 0, 10);
		player.LeftArmShortAim = new Vector3 (0, 5, 0);
		Scene.Play ();
		Animator anim = player.GetComponent<Animator> ();
		anim.SetBool ("Cover", true);
		// Cover with full crouch makes the right hand take the RightHandCover angle, z 10.
		anim.SetFloat (Animator.StringToHash ("Crouch"), 1f);
		Scene.Run (2);
		Assert.Equal (10f, anim.GetBoneTransform (HumanBodyBones.RightHand).localEulerAngles.z, 2);
		// Aiming drops the cover hand angle and applies the short-gun arm angle, y 5, to the left
		// upper arm, since the pistol is SHORT.
		player.GetComponent<AimBehaviour> ().zoom ();
		Scene.Run (2);
		Assert.Equal (0f, anim.GetBoneTransform (HumanBodyBones.RightHand).localEulerAngles.z, 2);
		Assert.Equal (5f, anim.GetBoneTransform (HumanBodyBones.LeftUpperArm).localEulerAngles.y, 2);
	}
}
