using UnityEngine;
using UnrealFPS.AI;
using Xunit;

// Soldiers' health, barrels, rocket area damage, magic, position reservations and textures.
public class EnemyTests
{
	/// <summary>
	/// xUnit builds a new instance of this class for every test, so Scene.New runs before each one.
	/// </summary>
	public EnemyTests () { Scene.New (); }

	[Fact]
	public void A_soldier_is_alerted_bleeds_and_dies_once ()
	{
		ShootBehaviour player = Scene.Player ();
		AIHealth soldier = Scene.Soldier (new Vector3 (0, 0, 10));
		GameObject wave = Scene.Hidden ("wave");
		Scene.Env (wave);
		Scene.Play ();
		// A hit of 15 that leaves 25 means the soldier starts at 40, and that single hit must also
		// alert it and spawn one blood effect.
		soldier.TakeDamage (15);
		Assert.Equal (25, soldier.Health);
		Assert.True (soldier.GetComponent<AIBehaviour> ().I_am_Alerted);
		Assert.Equal (1, Scene.Count ("blood"));
		soldier.die_with_air_strike ();
		Assert.Equal (1, Scene.Count ("explosion"));
		Assert.Equal ("dead_soldier", soldier.tag);
		Assert.True (wave.activeSelf);
		Assert.Equal (1, player.totalEnemiesInEnvironment);
		// A second hit on the dead soldier must leave the enemy count at 1, so a death is counted
		// only once.
		soldier.TakeDamage (15);
		Assert.Equal (1, player.totalEnemiesInEnvironment);
	}

	[Fact]
	public void On_level_one_any_hit_kills_and_the_last_death_wins_the_level ()
	{
		GameManager.level_no = 1;
		Scene.Player ();
		AIHealth soldier = Scene.Soldier (new Vector3 (0, 0, 10));
		Scene.Env ();
		Scene.Play ();
		// On level 1 a hit of 1 takes health to -110, 150 below the 40 a soldier starts with, and
		// with this the only soldier the level-complete panel shows.
		soldier.TakeDamage (1);
		Assert.Equal (-110, soldier.Health);
		Assert.True (Scene.Gui.level_complete_panel.activeSelf);
	}

	[Fact]
	public void A_rocket_kills_the_soldier_and_a_frame_later_strikes_the_ones_near_it ()
	{
		Scene.Player ();
		Scene.Env ();
		AIHealth soldier = Scene.Soldier (new Vector3 (0, 0, 10)), near = Scene.Soldier (new Vector3 (3, 0, 10)), far = Scene.Soldier (new Vector3 (30, 0, 10));
		Scene.Play ();
		// The rocket's own target is dead at once, but its neighbour keeps 40 health until the
		// next frame.
		soldier.die_with_rocket ();
		Assert.Equal ("dead_soldier", soldier.tag);
		Assert.Equal (40, near.Health);
		// After one frame the target is destroyed, the soldier 3 units away has lost 1000 (40 to
		// -960), and the one 30 units away is unhurt but alerted.
		Scene.Run ();
		Assert.False (soldier);
		Assert.Equal (-960, near.Health);
		Assert.Equal (40, far.Health);
		Assert.True (far.GetComponent<AIBehaviour> ().I_am_Alerted);
	}

	[Fact]
	public void A_barrel_explodes_and_a_frame_later_hurts_the_soldiers_by_distance ()
	{
		Scene.Player ();
		Scene.Env ();
		on_barrel_explode barrel = Scene.Add<on_barrel_explode> (new Vector3 (0, 0, 10));
		barrel.explosion_particles = Scene.Boom;
		AIHealth near = Scene.Soldier (new Vector3 (3, 0, 10)), mid = Scene.Soldier (new Vector3 (6, 0, 10)), far = Scene.Soldier (new Vector3 (20, 0, 10));
		Scene.Play ();
		// Damage falls with distance: after a frame the soldiers 3, 6 and 20 units from the barrel
		// lose 1000, 50 and nothing (40 to -960, -10 and 40), and the barrel itself is destroyed.
		barrel.TakeDamage (Vector3.zero, Vector3.forward, 1f);
		Assert.Equal (1, Scene.Count ("explosion"));
		Assert.Equal (40, near.Health);
		Scene.Run ();
		Assert.Equal (-960, near.Health);
		Assert.Equal (-10, mid.Health);
		Assert.Equal (40, far.Health);
		Assert.True (far.GetComponent<AIBehaviour> ().I_am_Alerted);
		Assert.False (barrel);
	}

	[Fact]
	public void Rocket_hit_moves_to_the_hit_explodes_and_damages_enemy_soldiers_a_frame_later ()
	{
		rocket_damage_controller rocket = Scene.Add<rocket_damage_controller> ();
		rocket.explosion = Scene.Boom;
		rocket.min_explode_distance = 3f;
		enemy_damage near = Scene.Add<enemy_damage> (new Vector3 (1, 0, 10), "enemy_soldier"), mid = Scene.Add<enemy_damage> (new Vector3 (8, 0, 10), "enemy_soldier");
		Transform hit = Scene.Make ("hit", new Vector3 (0, 0, 10)).transform;
		Scene.Play ();
		// The rocket jumps to the hit point; the soldier 1 unit from it, inside
		// min_explode_distance 3, is destroyed a frame later, while the one 8 units away drops
		// from 100 to 50.
		rocket.rocket_hit (hit);
		Assert.Equal (hit.position, rocket.transform.position);
		Assert.Equal (1, Scene.Count ("explosion"));
		Assert.Equal (100f, near.health);
		Scene.Run ();
		Assert.False (near);
		Assert.Equal (50f, mid.health);
	}

	[Fact]
	public void Magic_shows_its_effects_slows_time_and_strikes_enemy_soldiers_in_reach ()
	{
		Scene.MakeGui ();
		Scene.Add<SlowMotion> (default, "SoloMoManager");
		power_controller power = Scene.Add<power_controller> ();
		power.magic_Point = Scene.Make ("magic point", new Vector3 (0, 0, 5));
		power.PreMagicEffects = new[] { Scene.Blood, Scene.Blood };
		power.MagicEffects = new[] { Scene.Boom };
		power.min_distance = 3f;
		enemy_damage near = Scene.Add<enemy_damage> (new Vector3 (1, 0, 0), "enemy_soldier"), far = Scene.Add<enemy_damage> (new Vector3 (10, 0, 0), "enemy_soldier");
		Scene.Play ();
		// The first pre-magic effect is cloned under the power object and the second under the
		// magic point, each as child 0.
		power.deactive_call ();
		Assert.Equal ("blood(Clone)", power.transform.GetChild (0).name);
		Assert.Equal ("blood(Clone)", power.magic_Point.transform.GetChild (0).name);
		power.active_call ();
		Assert.True (Scene.Gui.magic_btn.activeSelf);
		// The explosion clone follows the blood clone under the magic point, hence child 1; a
		// frame later the soldier at (1, 0, 0) is destroyed while the one at (10, 0, 0) keeps 100.
		power.Draw_Magic ();
		Assert.Equal ("explosion(Clone)", power.magic_Point.transform.GetChild (1).name);
		Assert.True (Time.timeScale < 1f);
		Scene.Run ();
		Assert.False (near);
		Assert.Equal (100f, far.health);
		// Fifty more frames must bring the slowed timeScale back to 1.
		Scene.Run (50);
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>
	/// Two wandering points plus the given number of attacking points, which go into a
	/// dest_positions component added with "dest_pos"; the tests read the wandering locks at
	/// indexes 0 and 1.
	/// </summary>
	static position_distributor Distributor (int attackingPoints)
	{
		position_distributor d = Scene.Add<position_distributor> ();
		d.wandering_pos = new[] { Scene.Make ("w0").transform, Scene.Make ("w1").transform };
		Transform[] attacking = new Transform[attackingPoints];
		for (int i = 0; i < attackingPoints; i++)
			attacking[i] = Scene.Make ("a" + i).transform;
		Scene.Add<dest_positions> (default, "dest_pos").dest_pos = attacking;
		return d;
	}

	[Fact]
	public void A_free_wandering_point_is_reserved_for_the_asking_soldier_and_freed_when_released ()
	{
		position_distributor d = Distributor (1);
		enemy_movement1 first = Scene.Add<enemy_movement1> (), second = Scene.Add<enemy_movement1> ();
		enemy_movement2 walker = Scene.Add<enemy_movement2> ();
		Scene.Play ();
		d.get_random_position (first, -1);
		d.get_random_position (second, -1);
		// Each point is 0 or 1, so a sum of 1 means the two soldiers got different points.
		Assert.Equal (1, first.pos_no + second.pos_no);
		Assert.Same (d.wandering_pos[first.pos_no], first.next_pos);
		Assert.True (d.pos_free_lock_wand[0] && d.pos_free_lock_wand[1]);
		int held = first.pos_no;
		// Releasing the second soldier's point unlocks it; passing held back then lets the first
		// soldier trade its point for the freed one, which unlocks held in turn.
		d.release_wand_pos (second.pos_no);
		Assert.False (d.pos_free_lock_wand[second.pos_no]);
		d.get_random_position (first, held);
		Assert.Equal (second.pos_no, first.pos_no);
		Assert.False (d.pos_free_lock_wand[held]);
		// The other movement script uses the same table through get_random_pos_2 and must take
		// held, the only free point.
		d.get_random_pos_2 (walker, -1);
		Assert.Same (d.wandering_pos[held], walker.next_pos);
		Assert.True (d.pos_free_lock_wand[held]);
	}

	[Fact]
	public void A_busy_attacking_point_is_retried_by_frame_until_released ()
	{
		position_distributor d = Distributor (1);
		enemy_attacking_1 first = Scene.Add<enemy_attacking_1> (), second = Scene.Add<enemy_attacking_1> ();
		Scene.Play ();
		d.get_random_attacking_pos_2 (first, -1);
		Assert.Equal (0, first.pos_no);
		// With one attacking point this request finds it taken: after three frames the soldier
		// still has -1, and one frame after the release it gets 0, so the request is retried each
		// frame.
		d.get_random_attacking_pos_2 (second, -1);
		Scene.Run (3);
		Assert.Equal (-1, second.pos_no);
		d.release_attacking_pos (first.pos_no);
		Scene.Run ();
		Assert.Equal (0, second.pos_no);
	}

	[Fact]
	public void A_soldier_wears_a_random_texture_on_its_own_material_and_can_be_given_one ()
	{
		GameObject soldier = Scene.Make ("soldier");
		enemy_damage damage = soldier.AddComponent<enemy_damage> ();
		// -1 leaves the texture unchosen, so the value after Play shows which of the three
		// textures was picked.
		damage.text_no = -1;
		GameObject body = Scene.Make ("body", default, soldier);
		Material shared = new Material ();
		body.AddComponent<SkinnedMeshRenderer> ().sharedMaterial = shared;
		change_textures skin = body.AddComponent<change_textures> ();
		skin.textures = new Texture[] { new Texture2D (1, 1), new Texture2D (1, 1), new Texture2D (1, 1) };
		texture_no message = Scene.Add<texture_no> ();
		message.obj = body;
		Scene.Play ();
		SkinnedMeshRenderer smr = body.GetComponent<SkinnedMeshRenderer> ();
		// The shared material keeps no texture, so the chosen one must be on the renderer's own
		// material.
		Assert.Null (shared.mainTexture);
		Assert.InRange (damage.text_no, 0, 2);
		Assert.Same (skin.textures[damage.text_no], smr.material.mainTexture);
		// texture_is sets the given texture; with text_no 2, (2 + 1) % 3 picks textures[0].
		message.texture_is ((damage.text_no + 1) % 3);
		Assert.Same (skin.textures[(damage.text_no + 1) % 3], smr.material.mainTexture);
	}
}
