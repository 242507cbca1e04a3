using UnityEngine;

/// <summary>
/// Damage to a soldier from explosions and magic. text_no is the index of its texture.
/// </summary>
public class enemy_damage : MonoBehaviour {

	public int text_no;
	public float health = 100f;
	bool is_dead;

	/// <summary>
	/// The first time health reaches 0 the soldier is tagged dead_soldier and removed.
	/// </summary>
	public void damage_is(float damage){
		health -= damage;
		if (health <= 0 && !is_dead) {
			is_dead = true;
			gameObject.tag = "dead_soldier";
			Destroy (gameObject);
		}
	}
}
