/*
 * Moves a projectile to a fixed target point and resolves the hit when it arrives. A rocket
 * hitting an explosion_barrel makes the barrel explode. A rocket hitting a Concrete, blocker or
 * Cover target spawns an explosion and damages nearby AI by distance. A rocket hitting an AI
 * object, or a child of one, spawns an explosion and calls die_with_rocket. The projectile is
 * removed on arrival, after five seconds, or at once when no target was set.
 */
using UnityEngine;
using System.Collections;
using UnrealFPS;
using UnrealFPS.AI;

public class player_bullet_mover : MonoBehaviour {
	[HideInInspector]
	public Vector3 target;
	[HideInInspector]
	public GameObject target_object;
	[HideInInspector]
	public float damage_is;
	public float speed=10f;
	public bool is_rocket;
	 private float max_explode_distance=15f;
	 private float min_explode_distance =6f;
	public GameObject explosion;
	private player_damage_controller player_damage_script;
	public GameObject sand_effect_prefab;
	public GameObject water_effect_prefab;
	public GameObject wood_effect_prefab;
	public GameObject metal_effect_prefab;
	public GameObject metal_effect_prefab_impact;


		void Start () {
		// A zero target counts as unset. Destroy takes effect at the end of the frame, so the
		// LookAt below still runs.
		if (target == Vector3.zero) {
						Destroy (gameObject);
				}

		Destroy (gameObject, 5f);
		transform.LookAt(target);
		}

	/// <summary>
	/// An AI within 3 units takes 1000 damage and one within 8 units takes 50. Every AI found, hit
	/// or not, is told to start_shooting, and that one message tolerates having no receiver.
	/// </summary>
	IEnumerator check_and_strike(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("AI"); 
		foreach(GameObject g in objs) {
			if(g != null) {
				float distance = Vector3.Distance(g.transform.position, transform.position);
				if(distance < 3f && g!=null) {
					g.SendMessage("TakeDamage",1000);
				}else if(distance<  8f && g!=null){
					g.SendMessage("TakeDamage",50);
				}
				g.SendMessage("start_shooting",SendMessageOptions.DontRequireReceiver);
			}
			
		}

		// Plays the barrel sound through the interactive_sound object only when such an object
		// exists.
		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
						GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("barrel_shot_sound");
				}
		Destroy (gameObject);
		yield return null;
	}



	// Update is called once per frame
	void Update () {
		// Exact equality is reached because MoveTowards lands exactly on the target once the
		// remaining distance fits within one step.
		if (transform.position == target) {
			if(is_rocket && target_object != null){
				if(target_object.tag =="explosion_barrel" ){
					target_object.SendMessage("explode_barrel");
				}else{
					
					if(target_object!=null && (target_object.tag =="Concrete" || target_object.tag =="blocker" || target_object.layer == LayerMask.NameToLayer("Cover"))){
					Instantiate(explosion,transform.position, Quaternion.identity);	

					StartCoroutine(check_and_strike());
					}else if(target_object.tag =="AI"){
							Instantiate(explosion,transform.position, Quaternion.identity);	
							
							damage_is = 1500f;
						
						// die_with_rocket goes to an AIHealth on the object or its ancestors,
						// falling back to the object's own component.
						if(target_object.GetComponentInParent<UnrealFPS.AI.AIHealth>()){
							target_object.GetComponentInParent<UnrealFPS.AI.AIHealth>().die_with_rocket();
						}else if(target_object.GetComponent<UnrealFPS.AI.AIHealth>()){
							target_object.GetComponent<UnrealFPS.AI.AIHealth>().die_with_rocket();
						}
						
					}else if(target_object.transform.parent != null && target_object.transform.parent.gameObject.tag =="AI"){
							Instantiate(explosion,transform.position, Quaternion.identity);	
							
							damage_is = 1500f;
						
						if(target_object.GetComponentInParent<UnrealFPS.AI.AIHealth>()){
							target_object.GetComponentInParent<UnrealFPS.AI.AIHealth>().die_with_rocket();
						}else if(target_object.GetComponent<UnrealFPS.AI.AIHealth>()){
							target_object.GetComponent<UnrealFPS.AI.AIHealth>().die_with_rocket();
						}
						
					}

				}
			}
			// Non-rocket bullets, and rockets whose target matched none of the tags, reach this
			// point and are only removed.
			Destroy(gameObject);
		}
		// The step is speed times frame time; at speed 10 and 0.02 s a frame, the projectile moves
		// 0.2 units.
		transform.position = Vector3.MoveTowards(transform.position,target, speed *Time.deltaTime);
	}
}
