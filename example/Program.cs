// Plays the engine's part for one small level: builds it the way a scene holds it, shoots the
// soldier in the line of fire dead from cover, fires a rocket at the barrel and prints what came
// of it.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnrealFPS.AI;

static class Program
{
	/// <summary>
	/// Parents first, then sets the position, so the position given is in world space whatever the
	/// parent; an object left Untagged is missed by tag searches.
	/// </summary>
	static GameObject Make (string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		if (parent != null)
			g.transform.SetParent (parent.transform);
		g.transform.position = position;
		return g;
	}

	static Text MakeText (GameObject gui, string name)
	{
		return Make (name, Vector3.zero, gui).AddComponent<Text> ();
	}

	/// <summary>
	/// Built on EngineHost.Prefab, so the weapon stays out of the scene; muzzle and missile are its
	/// children, and each weapon gets 15 damage and a 12-round magazine.
	/// </summary>
	static InteractiveWeapon Weapon (string label, InteractiveWeapon.WeaponType type, InteractiveWeapon.WeaponMode mode)
	{
		GameObject g = EngineHost.Prefab (label);
		InteractiveWeapon w = g.AddComponent<InteractiveWeapon> ();
		w.label = label;
		w.type = type;
		w.mode = mode;
		w.bulletDamage = 15f;
		w.mag = 12;
		w.shotSound = new AudioClip { name = label + " shot" };
		w.point_to_spawn = Make ("muzzle", Vector3.zero, g).transform;
		w.rocket_missile = Make ("missile", Vector3.zero, g);
		return w;
	}

	/// <summary>
	/// The AI tag is what wave_manager counts and what Main watches; one effect prefab serves both
	/// as blood and as explosion.
	/// </summary>
	static GameObject Soldier (Vector3 position, GameObject effect)
	{
		GameObject s = Make ("soldier", position, null, "AI");
		s.AddComponent<Collider> ();
		s.AddComponent<AIHealth> ();
		AIBehaviour ai = s.AddComponent<AIBehaviour> ();
		ai.blood_prefab = ai.explosion_prefab = effect;
		s.AddComponent<enemy_damage> ();
		return s;
	}

	static void Main ()
	{
		// Set before any script wakes: two rockets, and weapon number 2, which game_data reads as
		// 1-based.
		PlayerPrefs.SetInt ("air_strike_count", 2);
		PlayerPrefs.SetInt ("ist_weapon_no", 2);
		GameManager.level_no = 2;
		GameObject effect = EngineHost.Prefab ("effect");

		// The in-game GUI.
		GameObject guiObj = Make ("gui", Vector3.zero, null, "ingamegui");
		InGameGUI gui = guiObj.AddComponent<InGameGUI> ();
		gui.cross_hair = Make ("cross_hair", Vector3.zero, guiObj);
		gui.cross_hair.AddComponent<Animation> ();
		gui.rocket_btn = Make ("rocket_btn", Vector3.zero, guiObj);
		gui.shoot_btn = Make ("shoot_btn", Vector3.zero, guiObj);
		gui.rocket_warning = Make ("rocket_warning", Vector3.zero, guiObj);
		gui.level_failed_panel = Make ("level_failed", Vector3.zero, guiObj);
		gui.level_complete_panel = Make ("level_complete", Vector3.zero, guiObj);
		// Both end panels start hidden, so the final printout shows whether player_won or
		// player_dead turned one on.
		gui.level_failed_panel.SetActive (false);
		gui.level_complete_panel.SetActive (false);
		gui.damage_text = MakeText (guiObj, "damage");
		gui.rockets_text = MakeText (guiObj, "rockets");
		gui.coins_text = MakeText (guiObj, "coins");

		// The player, its bones, camera and weapon poses.
		GameObject player = Make ("player", Vector3.zero, null, "Player");
		player.AddComponent<Animator> ();
		// Bones are named after HumanBodyBones members so the Animator finds them by name; their
		// rotations now are the pose it records when the level wakes.
		GameObject hips = Make ("Hips", new Vector3 (0, 1, 0), player);
		GameObject spine = Make ("Spine", new Vector3 (0, 1.2f, 0), hips);
		GameObject chest = Make ("Chest", new Vector3 (0, 1.4f, 0), spine);
		Make ("Head", new Vector3 (0, 1.7f, 0), Make ("Neck", new Vector3 (0, 1.6f, 0), chest));
		Make ("LeftUpperArm", new Vector3 (-0.2f, 1.5f, 0), chest);
		Make ("RightHand", new Vector3 (0.3f, 1.4f, 0.3f), chest);
		// Tagged MainCamera so Camera.main finds it; unrotated it faces +z, toward the first
		// soldier 14 units ahead at the same height.
		GameObject cam = Make ("camera", new Vector3 (0, 1.6f, -2), player, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraController> ();
		cam.AddComponent<RFX4_CameraShake> ().enabled = false;
		player.AddComponent<BehaviourManager> ().playerCamera = cam.transform;
		ShootBehaviour shoot = player.AddComponent<ShootBehaviour> ();
		shoot.gunsAim = new Transform[4];
		shoot.gunsIdle = new Transform[4];
		shoot.gunsCOVER = new Transform[4];
		// One aim, idle and cover pose for each of the four inventory weapons.
		for (int i = 0; i < 4; i++) {
			shoot.gunsAim[i] = Make ("aim" + i, new Vector3 (0, 0, 0.2f), player).transform;
			shoot.gunsIdle[i] = Make ("idle" + i, new Vector3 (0, -0.2f, 0), player).transform;
			shoot.gunsCOVER[i] = Make ("cover" + i, new Vector3 (0, 0.1f, 0), player).transform;
		}
		shoot.muzzleFlash = Make ("flash", Vector3.zero);
		shoot.shot = Make ("shot", Vector3.zero);
		shoot.sparks = Make ("sparks", Vector3.zero);
		// A prefab, so each rocket fired is a copy made by Instantiate, flying at speed 40.
		shoot.rocket_bullet = EngineHost.Prefab ("rocket");
		player_bullet_mover rocket = shoot.rocket_bullet.AddComponent<player_bullet_mover> ();
		rocket.is_rocket = true;
		rocket.speed = 40f;
		rocket.explosion = effect;
		shoot.totalEnemiesInEnvironment = 2;
		player.AddComponent<AimBehaviour> ();
		player.AddComponent<CoverBehaviour> ().isCovering = true;
		player.AddComponent<ZipLineController> ().is_ziplining = true;
		player.AddComponent<AudioSource> ();
		player.AddComponent<Collider> ();
		player.AddComponent<Rigidbody> ().isKinematic = true;
		player.AddComponent<player_damage_controller> ();
		player_weapon_inventory inventory = player.AddComponent<player_weapon_inventory> ();
		// EngineHost skips disabled scripts, so the inventory's Start and Update never run; it
		// still carries the weapon list.
		inventory.enabled = false;
		inventory.weapons = new[] {
			Weapon ("pistol", InteractiveWeapon.WeaponType.SHORT, InteractiveWeapon.WeaponMode.SEMI),
			Weapon ("rifle", InteractiveWeapon.WeaponType.LONG, InteractiveWeapon.WeaponMode.AUTO),
			Weapon ("shotgun", InteractiveWeapon.WeaponType.LONG, InteractiveWeapon.WeaponMode.BURST),
			Weapon ("launcher", InteractiveWeapon.WeaponType.ROCKET, InteractiveWeapon.WeaponMode.SEMI)
		};

		// The level, its waves, two soldiers and a barrel.
		array_start_pos level = Make ("level", Vector3.zero).AddComponent<array_start_pos> ();
		level.gameObject.AddComponent<purchase_succeeded> ();
		level.player_start_pos = Make ("start", new Vector3 (0, 0, 1)).transform;
		level.isFlyLevel = false;
		// With no waves, once no object tagged AI is left, CheckForWaves sends player_won straight
		// to the ingamegui object, the GUI above.
		Make ("env", Vector3.zero, null, "env").AddComponent<wave_manager> ().waves = new GameObject[0];
		GameObject target = Soldier (new Vector3 (0, 1.6f, 12), effect);
		target.name = "soldier in the line of fire";
		GameObject other = Soldier (new Vector3 (4, 0, 12), effect);
		GameObject barrel = Make ("barrel", new Vector3 (3, 1.6f, 9), null, "explosion_barrel");
		barrel.AddComponent<Collider> ();
		barrel.AddComponent<on_barrel_explode> ().explosion_particles = effect;

		// Waking is held back while loading, so nothing above has had Awake or OnEnable yet; this
		// wakes every component on active objects, then sends OnLevelWasLoaded with index 1.
		EngineHost.LoadLevel (1);
		Run (1);

		// Hold Action4 from cover until the soldier falls, taking a hit meanwhile, then let go.
		InControl.TouchManager.Device.Action4.IsPressed = true;
		Run (20);
		player.SendMessage ("TakeDamage", 10);
		// Stops once the soldier's tag is no longer AI, or after 100 frames of 0.02 s each.
		for (int i = 0; i < 100 && target.tag == "AI"; i++)
			Run (1);
		InControl.TouchManager.Device.Action4.IsPressed = false;
		Run (5);

		// Take the rocket launcher, aim at the barrel and fire.
		shoot.change_weapon_custom ();
		cam.transform.LookAt (barrel.transform);
		InControl.TouchManager.Device.Action4.IsPressed = true;
		Run (60);
		InControl.TouchManager.Device.Action4.IsPressed = false;
		Run (5);
		level.GetComponent<purchase_succeeded> ().set_coins_value (50);

		foreach (GameObject s in new[] { target, other })
			Console.WriteLine (s.name + ": health " + s.GetComponent<AIHealth> ().Health + ", tag " + s.tag);
		// A destroyed object tests false through Unity's object-to-bool conversion, so a removed
		// barrel prints exploded.
		Console.WriteLine ("barrel: " + (barrel ? "standing" : "exploded"));
		Console.WriteLine ("player: damage " + player.GetComponent<player_damage_controller> ().Health + " of " + player.GetComponent<player_damage_controller> ().total_health);
		Console.WriteLine ("gui: damage " + gui.damage_text.text + ", rockets " + gui.rockets_text.text + ", coins " + gui.coins_text.text
			+ ", level complete " + gui.level_complete_panel.activeSelf + ", level failed " + gui.level_failed_panel.activeSelf);
		// GetInt gives 0 for a key never set, so untouched keys print 0.
		Console.WriteLine ("prefs: total_coins " + PlayerPrefs.GetInt ("total_coins") + ", air_strike_count " + PlayerPrefs.GetInt ("air_strike_count")
			+ ", TankExplosives " + PlayerPrefs.GetInt ("TankExplosives") + ", ads_bought " + PlayerPrefs.GetInt ("ads_bought"));
	}

	/// <summary>
	/// Each frame advances the clock by 0.02 s times Time.timeScale: Run(60) is 1.2 s of game time
	/// at normal speed, less while slowed.
	/// </summary>
	static void Run (int frames)
	{
		for (int i = 0; i < frames; i++)
			EngineHost.Frame ();
	}
}
