/*
 * Makes an object explode the first time anything damages it. TakeDamage ignores its arguments and
 * calls explode_barrel, which spawns particles, plays a sound and starts a coroutine. A frame
 * later, the coroutine damages each "AI"-tagged object by its distance, tells each one to start
 * shooting, plays the sound again and destroys the barrel.
 */
using UnityEngine;
using System.Collections;

public class on_barrel_explode : HealthManager {
	public GameObject explosion_particles;
	float max_explode_distance = 8f;
	float min_explode_distance = 5f;
	public bool is_truck;
	bool exploded;
	
	void Start() {
	}
	
	public override void TakeDamage(Vector3 location, Vector3 direction, float damage) {
		explode_barrel();
	}
	
	public void explode_barrel() {
		// A hit before the barrel is removed a frame later explodes it no second time.
		if (exploded) {
			return;
		}
		exploded = true;
		Instantiate(explosion_particles, transform.position, Quaternion.Euler(-90f, 0f, 0f));
		if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
		}
		StartCoroutine(check_and_strike());
	}
	
	IEnumerator check_and_strike() {
		yield return null;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("AI");
		float distance = 0f;
		foreach (GameObject ai in objs) {
			if (ai != null) {
				distance = Vector3.Distance(ai.transform.position, transform.position);



				// An AI 4 units away takes 1000 damage, one at 6 units takes 50, and one at 9
				// takes none, yet all three still get start_shooting.
				if (distance < min_explode_distance && ai != null) {
					ai.SendMessage("TakeDamage", 1000);

				} else if (distance < max_explode_distance && ai != null) {
					ai.SendMessage("TakeDamage", 50);
				}

				ai.SendMessage("start_shooting", SendMessageOptions.DontRequireReceiver);
			}
		}

		if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
		}
		
		Destroy(gameObject);
	}
}
