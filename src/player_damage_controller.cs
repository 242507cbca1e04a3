/*
 * Tracks the damage taken by the player as a running total rather than as remaining health. Damage
 * arrives through TakeDamage or make_damage and counts only while ShootBehaviour reports shooting.
 * While armour is active, hits go to a separate armour tally and spawn a particle instead.
 * Reaching total_health marks the player dead, plays the die animation and tells the in-game GUI.
 * Each change sends the matching tally to the GUI as health_changes.
 */
using UnityEngine;
using UnrealFPS;

public class player_damage_controller : MonoBehaviour,IHealthCallbacks {
	float overall_damage;
	bool can_damage;
	bool is_player_dead;
	public GameObject Armour_Particle;
    public bool _is_Armour_Active;
	public float total_health;
	private float armour_Damage;
	GameObject gui_obj;
	int level_no;
	float healed_time;
	public GameObject ingame_panel;
	[SerializeField]
	private int maxHealth;


	void Start () {
		// Capacity scales with game_data's weapon number: weapon 2 gives 2*50+50 = 150.
		total_health = (game_data.Instance.get_ist_weapon_no () *50) + 50; 

		can_damage = true;
	
		if (GameObject.FindGameObjectWithTag("ingamegui") != null) {
			gui_obj = GameObject.FindGameObjectWithTag("ingamegui");
				}
		level_no = GameManager.level_no;
		// Drops by 0.05 per level and is clamped to 0.3 to 1.2. Level 4 gives 1.0; level 20 gives
		// 0.2, which is clamped to 0.3.
		healed_time = 1.2f - (level_no * 0.05f);
		healed_time = Mathf.Clamp (healed_time, 0.30f, 1.2f);

		// Sends the starting tally of 0 to the GUI.
		show_damage ();
	}

	void Update () {
	}

	/// <summary>
	/// The int amount is widened to float for make_damage.
	/// </summary>
	public void TakeDamage(int amount) {
		make_damage (amount);
	}


	// make the damage to the player when hit by any bullet
	public void make_damage(float current_damage){
		
		// if there is no shooting then there is no need to register the damage done to the player
		if (GetComponent<ShootBehaviour> ().isShooting == false) {
			return;		
				}

		can_damage = true;

		if (can_damage && !is_player_dead && !_is_Armour_Active ) {
						if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
								GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("player_hit");
						}
			Camera.main.gameObject.GetComponent<RFX4_CameraShake>().enabled=true;
			can_damage = false;

						// Hits add up. With total_health 150, hits of 100 and 60 reach 160 and
						// kill the player.
						overall_damage = overall_damage + current_damage;

						// is_player_dead then blocks this branch, so the death path runs once.
						if (overall_damage >= total_health) {
								is_player_dead = true;
							kill_the_player();

							if (GameObject.FindGameObjectWithTag ("ingamegui") != null) {
										GameObject g = GameObject.FindGameObjectWithTag ("ingamegui");
										g.SendMessage("player_dead");
						}
						}

				} else if(_is_Armour_Active) {
			print(Armour_Particle.name);
			// The particle appears 1.2 units above the player's origin.
			Vector3 Pos = new Vector3(gameObject.transform.position.x , (gameObject.transform.position.y) +1.2f , gameObject.transform.position.z);
			Instantiate (Armour_Particle, Pos, gameObject.transform.rotation);
			if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("player_hit");
			}
			Camera.main.gameObject.GetComponent<RFX4_CameraShake>().enabled=true;
			can_damage = false;
			armour_Damage = armour_Damage + current_damage;
		}

		show_damage ();
	}


	public void kill_the_player(){
		GetComponent<Animator> ().SetBool ("die", true);
	}

	/// <summary>
	/// Sends the armour tally while armour is on and overall damage otherwise, truncated to int,
	/// and only when a GUI object was found at Start.
	/// </summary>
	public void show_damage(){
        if (_is_Armour_Active)
        {
            if(gui_obj!=null)
						gui_obj.SendMessage("health_changes", (int)armour_Damage);
        }
        else
        {
            if (gui_obj != null)
				gui_obj.SendMessage("health_changes", (int)overall_damage);
		}
		} 

	/// <summary>
	/// After this, show_damage reports armour_Damage instead of overall_damage.
	/// </summary>
	public void use_medic_kit(){
		_is_Armour_Active = true;
		show_damage ();
	}

	/// <summary>
	/// Reads and writes the accumulated damage, not the remaining health.
	/// </summary>
	public int Health
	{
		get { return (int)overall_damage; }
		set { overall_damage = value; }
	}

	

	public bool IsAlive
	{
		// Alive means under total_health damage.
		get { return overall_damage < total_health; }
	}

	/// <summary>
	/// Backed by the serialized maxHealth field, separate from the total_health that decides death.
	/// </summary>
	public int MaxHealth
	{
		get { return maxHealth; }
		set { maxHealth = value; }
	}

    public void make_false_hit_reaction(){
	}
	}
