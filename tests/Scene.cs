/*
 * Builds the worlds the tests play: a fresh engine with reset game statics, plain and hidden
 * objects, the in-game GUI, a fully rigged player, soldiers and the env object. New must run first
 * in each test, since it clears the engine and creates the blood and explosion prefabs that Player
 * and Soldier hand out. After building, Play loads the level and runs one frame, and Run advances
 * further frames. Helpers also read private fields by reflection, press the Action4 touch button
 * and capture console output.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnrealFPS.AI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Builds what the tests play, as the example joins it: the in-game GUI, the player with its
// weapons, soldiers, and a scene that wakes on Play.
static class Scene
{
	/// <summary>
	/// Set by MakeGui and read by tests that check GUI panels and texts.
	/// </summary>
	public static InGameGUI Gui;
	/// <summary>
	/// Prefabs built in New and handed to soldiers, rockets, barrels and armour as their blood and
	/// explosion effects.
	/// </summary>
	public static GameObject Blood, Boom;

	public static void New ()
	{
		// Clears the engine's objects and state first, so leftovers from another test cannot be
		// found by tag.
		EngineHost.Clear ();
		// Game statics are reset by hand, because clearing the engine is not expected to touch
		// them.
		GameManager.level_no = 2;
		GameManager.soldier_killed = 0;
		ObjectiveAchieved.Can_Explode_Tanks = false;
		// Tagged so tests can count spawned copies with Count.
		Blood = EngineHost.Prefab ("blood");
		Blood.tag = "blood";
		Boom = EngineHost.Prefab ("explosion");
		Boom.tag = "explosion";
	}

	public static GameObject Make (string name, Vector3 position = default, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		// Parenting happens before the position is set, so the position given is the world
		// position, not an offset from the parent.
		if (parent != null)
			g.transform.SetParent (parent.transform);
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// The object is named after the component type, which makes objects from Add easy to tell
	/// apart.
	/// </summary>
	public static T Add<T> (Vector3 position = default, string tag = "Untagged") where T : Component, new()
	{
		return Make (typeof (T).Name, position, null, tag).AddComponent<T> ();
	}

	/// <summary>
	/// Built inactive, so a test can tell whether code under test showed it; the Animation
	/// component is added for code that plays on such objects.
	/// </summary>
	public static GameObject Hidden (string name, GameObject parent = null)
	{
		GameObject g = Make (name, default, parent);
		g.AddComponent<Animation> ();
		g.SetActive (false);
		return g;
	}

	// Loads the level and plays its first frame.
	public static void Play (int level = 1)
	{
		// Loading comes first so start-up code runs, then one frame so first updates have run
		// before assertions.
		EngineHost.LoadLevel (level);
		EngineHost.Frame ();
	}

	public static void Run (int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			EngineHost.Frame ();
	}

	/// <summary>
	/// Drives the touch device's Action4 button that the player reads as the fire input; it stays
	/// held until set false.
	/// </summary>
	public static void Hold (bool held) { InControl.TouchManager.Device.Action4.IsPressed = held; }

	public static int Count (string tag) { return GameObject.FindGameObjectsWithTag (tag).Length; }

	/// <summary>
	/// Reads a private instance field by name; a misspelt name makes GetField return null and the
	/// call throws.
	/// </summary>
	public static T Field<T> (object o, string name)
	{
		return (T)o.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (o);
	}

	public static string Printed (Action action)
	{
		// Console output is swapped out and put back in finally, so a throwing action cannot leave
		// output captured.
		TextWriter was = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			action ();
		} finally {
			Console.SetOut (was);
		}
		return printed.ToString ();
	}

	// The GUI, with a hidden object or a text for each of its fields.
	public static InGameGUI MakeGui ()
	{
		Gui = Add<InGameGUI> (default, "ingamegui");
		// Text fields get a child with a Text component and GameObject fields get a hidden child;
		// every other field is given an array of three hidden objective objects, which the tests
		// index as objectives[1] and [2].
		foreach (FieldInfo f in typeof (InGameGUI).GetFields ())
			if (f.FieldType == typeof (Text))
				f.SetValue (Gui, Make (f.Name, default, Gui.gameObject).AddComponent<Text> ());
			else if (f.FieldType == typeof (GameObject))
				f.SetValue (Gui, Hidden (f.Name, Gui.gameObject));
			else
				f.SetValue (Gui, new[] { Hidden ("objective0", Gui.gameObject), Hidden ("objective1", Gui.gameObject), Hidden ("objective2", Gui.gameObject) });
		return Gui;
	}

	// In cover, behind the camera at (0, 1.6, -2) that looks along +z; the inventory holds a
	// pistol (SHORT, SEMI), a rifle (LONG, AUTO), a shotgun (LONG, BURST of 3) and a launcher.
	public static ShootBehaviour Player (bool armed = true)
	{
		MakeGui ();
		GameObject player = Make ("player", default, null, "Player");
		player.AddComponent<Animator> ();
		// The chain player, Hips, Spine, Chest gives the bone names the tests fetch with
		// GetBoneTransform; Chest sits at y 1.4.
		GameObject chest = Make ("Chest", new Vector3 (0, 1.4f, 0), Make ("Spine", new Vector3 (0, 1.2f, 0), Make ("Hips", new Vector3 (0, 1, 0), player)));
		Make ("Head", new Vector3 (0, 1.7f, 0), Make ("Neck", new Vector3 (0, 1.6f, 0), chest));
		Make ("LeftUpperArm", new Vector3 (-0.2f, 1.5f, 0), chest);
		Make ("RightHand", new Vector3 (0.3f, 1.4f, 0.3f), chest);
		// Tagged MainCamera so Camera.main finds it; as a child of the player, it moves with the
		// player.
		GameObject cam = Make ("camera", new Vector3 (0, 1.6f, -2), player, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraController> ();
		// Camera shake starts off, so a test can see damage turn it on.
		cam.AddComponent<RFX4_CameraShake> ().enabled = false;
		player.AddComponent<BehaviourManager> ().playerCamera = cam.transform;
		ShootBehaviour shoot = player.AddComponent<ShootBehaviour> ();
		// Each pose array has four transforms, one per weapon slot, with the aim, idle and cover
		// sets offset differently.
		shoot.gunsAim = Poses (player, new Vector3 (0, 0, 0.2f));
		shoot.gunsIdle = Poses (player, new Vector3 (0, -0.2f, 0));
		shoot.gunsCOVER = Poses (player, new Vector3 (0, 0.1f, 0));
		shoot.muzzleFlash = Make ("flash");
		shoot.shot = Make ("shot");
		shoot.sparks = Make ("sparks", default, null, "sparks");
		shoot.bulletHole = new Material ();
		// The rocket prefab is tagged so flying rockets can be found or counted by tag; speed 40
		// and the shared explosion prefab decide how it flies and what it spawns.
		shoot.rocket_bullet = EngineHost.Prefab ("rocket");
		shoot.rocket_bullet.tag = "rocket";
		player_bullet_mover rocket = shoot.rocket_bullet.AddComponent<player_bullet_mover> ();
		rocket.is_rocket = true;
		rocket.speed = 40f;
		rocket.explosion = Boom;
		// Two enemies are counted up front; a kill is expected to lower this.
		shoot.totalEnemiesInEnvironment = 2;
		player.AddComponent<AimBehaviour> ();
		// The player starts in cover, which the shooting tests rely on.
		player.AddComponent<CoverBehaviour> ().isCovering = true;
		player.AddComponent<ZipLineController> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<Collider> ();
		// Kinematic to begin with; the level start tests expect it turned off unless the level is
		// a zipline level.
		player.AddComponent<Rigidbody> ().isKinematic = true;
		player.AddComponent<player_damage_controller> ().Armour_Particle = Boom;
		player_weapon_inventory inventory = player.AddComponent<player_weapon_inventory> ();
		// Player(false) disables the inventory, so the inventory hands out no weapons.
		inventory.enabled = armed;
		// Inventory indices 0 to 3 are the pistol, rifle, shotgun and launcher, matching the
		// ist_weapon_no values 1 to 4 used in the tests.
		inventory.weapons = new[] {
			Weapon ("pistol", InteractiveWeapon.WeaponType.SHORT, InteractiveWeapon.WeaponMode.SEMI),
			Weapon ("rifle", InteractiveWeapon.WeaponType.LONG, InteractiveWeapon.WeaponMode.AUTO),
			Weapon ("shotgun", InteractiveWeapon.WeaponType.LONG, InteractiveWeapon.WeaponMode.BURST),
			Weapon ("launcher", InteractiveWeapon.WeaponType.ROCKET, InteractiveWeapon.WeaponMode.SEMI)
		};
		return shoot;
	}

	static Transform[] Poses (GameObject player, Vector3 at)
	{
		return new[] { Make ("pose", at, player).transform, Make ("pose", at, player).transform, Make ("pose", at, player).transform, Make ("pose", at, player).transform };
	}

	static InteractiveWeapon Weapon (string label, InteractiveWeapon.WeaponType type, InteractiveWeapon.WeaponMode mode)
	{
		GameObject g = EngineHost.Prefab (label);
		InteractiveWeapon w = g.AddComponent<InteractiveWeapon> ();
		w.label = label;
		w.type = type;
		w.mode = mode;
		// Every weapon gets a burst of 3, 15 damage per bullet and a 12-round magazine; the
		// shooting tests count shots and health against these numbers.
		w.burstSize = 3;
		w.bulletDamage = 15f;
		w.mag = 12;
		w.shotSound = new AudioClip ();
		w.reloadSound = new AudioClip ();
		w.point_to_spawn = Make ("muzzle", default, g).transform;
		// The missile child is only used by the launcher, which hides it after firing and shows it
		// again after reload.
		w.rocket_missile = Make ("missile", default, g);
		return w;
	}

	public static AIHealth Soldier (Vector3 position)
	{
		// Tagged AI with a collider so shots and rocket blasts find it; the AIHealth returned is
		// what tests read Health from.
		GameObject s = Make ("soldier", position, null, "AI");
		s.AddComponent<Collider> ();
		AIBehaviour ai = s.AddComponent<AIBehaviour> ();
		ai.blood_prefab = Blood;
		ai.explosion_prefab = Boom;
		s.AddComponent<enemy_damage> ();
		return s.AddComponent<AIHealth> ();
	}

	// The object tagged env, with its waves.
	public static wave_manager Env (params GameObject[] waves)
	{
		// Tagged env, which is how game code finds the wave manager.
		wave_manager env = Add<wave_manager> (default, "env");
		env.waves = waves;
		return env;
	}
}
