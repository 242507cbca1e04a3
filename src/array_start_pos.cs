/*
 * Places the player objects at this level's start transforms and holds per-level settings. Awake
 * resets the TankExplosives preference to 0 and moves the "Player"-tagged object to
 * player_start_pos. On non-zipline levels it also turns on weapons and physics and turns off
 * zipline control. Start places the player again and, when isFlyLevel is set, moves the
 * "player_fly"-tagged object to player_fly_start_pos.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour {
	public string[] objectiveTexts;
	[TextArea (3, 5)]
	public string level_text = "";
	public bool is_zipline_level;
	public LevelType Level_Type;
	public enum LevelType
	{
		zipline,Tanks,EnemyBoss,Simple
	}
	public int NumOfTanks;
	public GameObject cameraPath;
	public Transform gizmoToFollow;
	public GameObject[] enemy_spawners;
	public Transform[] array_enemy_pos;
	public int[] level_elements;
	public Transform player_start_pos;
	public Transform player_fly_start_pos;
	public bool isFlyLevel = true;
	public Vector3 rot_x_limits = new Vector3(-360, 360, 0);
	public Vector3 rot_y_limits = new Vector3(-360, 360, 0);
	public Vector2 speed_of_bird = new Vector2(3.5f, 5f);
	public float speed_of_chasing = 4f;
	public bool should_not_fog;

	public float total_time;
	public bool is_static;

	void Awake() {
		PlayerPrefs.SetInt("TankExplosives", 0);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.transform.position = player_start_pos.position;
		player.transform.rotation = player_start_pos.rotation;
		// Zipline levels leave the player's components as they are, while other levels enable the
		// weapon inventory, let physics move the rigidbody, and stop and disable ziplining.
		if (!is_zipline_level) {
			player.GetComponent<player_weapon_inventory>().enabled = true;
			player.GetComponent<Rigidbody>().isKinematic = false;
			player.GetComponent<ZipLineController>().is_ziplining = false;
			player.GetComponent<ZipLineController>().enabled = false;
		}
	}

	void Start() {
		if (isFlyLevel)
		{
			GameObject player_fly = GameObject.FindGameObjectWithTag("player_fly");
			if (player_fly == null) 
				Debug.Log("Flying Robot not fouund!");
			if (player_fly_start_pos == null) 
				Debug.Log("pos not fouund!");
			player_fly.transform.position = player_fly_start_pos.transform.position;
			player_fly.transform.rotation = player_fly_start_pos.transform.rotation;
		}

		// Placing again in Start puts the player back at the start pose after every Awake has run.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.transform.position = player_start_pos.position;
		player.transform.rotation = player_start_pos.rotation;
	}
}
