/*
 * Tracks an AI soldier's hit points and runs its one-time death reaction. Every hit goes through
 * the integer TakeDamage, which alerts the AIBehaviour on the same object, subtracts damage and
 * shows blood. On the first drop to zero or below, the object is retagged "dead_soldier" and
 * messages go to the sound, "env" and "Player" objects. The rocket path adds a coroutine that
 * damages nearby "AI" objects on the next frame and then destroys this object.
 */
using UnityEngine;
using System.Collections;

namespace UnrealFPS.AI
{
        /// <summary>
        /// AI Health manager.
        /// Inherits from IHealthCallbacks and HealthManager.
        /// </summary>
        public class AIHealth : HealthManager , IHealthCallbacks
        {
		#region Fields 

                /// <summary>
                /// The health.
                /// </summary>
                [SerializeField]
                private int
                        health;

                /// <summary>
                /// The maximum health.
                /// </summary>
                [SerializeField]
                private int
                        maxHealth;

                /// <summary>
                /// Set on the first death so the retag and the death messages are sent only once.
                /// </summary>
                bool
                        one_time_send;

                /// <summary>
                /// Starts true and is cleared on the first death; later hits still lower health and
                /// show blood but trigger nothing else.
                /// </summary>
                bool once_die = true;
	
		#endregion

		#region Properties
		
                /// <summary>
                /// Gets or sets the health.
                /// </summary>
                /// <value>The health.</value>
                public int
                        Health
                {
                        get
                        {
                                return health;
                        }
                        set
                        {
                                health = value;
                        }
                }
		
                /// <summary>
                /// Gets or sets the maximum health.
                /// </summary>
                /// <value>The maximum health.</value>
                public int
                        MaxHealth
                {
                        get
                        {
                                return maxHealth;
                        }
                        set
                        {
                                maxHealth = value;
                        }
                }
		
                /// <summary>
                /// Gets a value indicating whether this instance is alive.
                /// </summary>
                /// <value><c>true</c> if this instance is alive; otherwise, <c>false</c>.</value>
                public bool
                        IsAlive
                {
                        get
                        {
                                // Zero counts as dead, the same threshold TakeDamage uses for
                                // death.
                                return health > 0 ? true : false;
                        }
                }
		
		#endregion

                /// <summary>
                /// Initializer method.
                /// </summary>
                private void
                        Start()
                {
                        // Overwrites both serialized values, so each AI starts at 40 whatever the
                        // inspector holds.
                        health = 40;
                        maxHealth = 40;

                }


                /// <summary>
                /// Called when AI takes damage.
                /// </summary>
                /// <param name="damage">Damage.</param>
                public void
                        TakeDamage(int
                        damage)
		{
                        // Any hit alerts an unalerted AI, even one that is already dead.
                        if (GetComponent<AIBehaviour>().I_am_Alerted == false)
                                GetComponent<AIBehaviour>().alert_condition();

                        // On level 1 every hit is forced to 150, so from the starting 40 a single
                        // hit gives -110 and kills.
                        if (GameManager.level_no == 1)
                                damage = 150;
				
                        health -= damage;
                        GetComponent<AIBehaviour>().blood_effect();

                        if (health <= 0 && once_die == true)
                        {
                                once_die = false;
                                if (one_time_send == false)
                                {
                                        one_time_send = true;
                                        // Once retagged, this object no longer matches the "AI"
                                        // lookup in check_and_strike, so a later blast skips it.
                                        tag = "dead_soldier";

                                        // The sound object is optional and is checked before it is
                                        // messaged.
                                        if (GameObject.FindGameObjectWithTag ("interactive_sound") != null)
                                                GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("enemy_death_sound");

                                        GameObject.FindGameObjectWithTag("env").SendMessage("CheckForWaves");
                                        GameObject.FindGameObjectWithTag("Player").SendMessage("DecreaseCount");
                                }
                        }
                }

                /// <summary>
                /// An air strike plays the explosion and blood, then deals 100 damage, which is
                /// more than the starting 40.
                /// </summary>
                public void die_with_air_strike()
		{
			SendMessage("airstrike_explosion");
			GetComponent<AIBehaviour>().blood_effect();
			// TakeDamage shows blood again, so blood_effect runs twice on this path.
			TakeDamage(100);
		}

		/// <summary>
		/// Same as the air strike, then starts the blast on nearby AIs and the removal of this
		/// object.
		/// </summary>
		public void die_with_rocket()
		{
			SendMessage ("airstrike_explosion");
			GetComponent<AIBehaviour> ().blood_effect ();
			TakeDamage (100);

                        StartCoroutine(check_and_strike ());
		}

		IEnumerator check_and_strike()
		{

			// Waits one frame before scanning, so the scan runs after this call has returned.
			yield return null;

			GameObject[] objs = GameObject.FindGameObjectsWithTag("AI");

			foreach (GameObject one_enemy in objs)
			{
                                if (one_enemy != null)
                                {


                                        float dist = Vector3.Distance (one_enemy.transform.position, transform.position);
                                        // Ranges are exclusive and checked in order: distance 3
                                        // takes 1000 and distance 6 takes 50, while distance 8 or
                                        // more takes no damage.
                                        if (dist < 5 && one_enemy != null)
                                                one_enemy.SendMessage ("TakeDamage", 1000);
                                        else if (dist < 8 && one_enemy != null)
                                                one_enemy.SendMessage ("TakeDamage", 50);
					
                                        // Sent to every "AI" object found, whatever its distance;
                                        // objects without a start_shooting receiver are skipped
                                        // without error.
                                        one_enemy.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);
                                }

			}



			if (GameObject.FindGameObjectWithTag ("interactive_sound") != null)
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("barrel_shot_sound");

                        if (GameObject.FindGameObjectWithTag ("ingame_music") != null)
                                GameObject.FindGameObjectWithTag ("ingame_music").SendMessage ("change_music", 2);
                        
			// Destroyed only after the blast and the sounds, so this object is removed on the
			// frame after the rocket hit.
			Destroy (gameObject);

		}


                /// <summary>
                /// Called when AI takes damage.
                /// </summary>
                /// <param name="location">Location.</param>
                /// <param name="direction">Direction.</param>
                /// <param name="damage">Damage.</param>
                public override void
                        TakeDamage(Vector3
                        location,
                        Vector3
                        direction,
                        float
                        damage)
		{
                        // Ignores location and direction and truncates the damage toward zero, so
                        // 12.9 becomes 12.
                        TakeDamage((int)damage);
		}

        }
}
