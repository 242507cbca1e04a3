/*
 * Spawns magic effects and applies area damage. deactive_call spawns the two pre-effects as
 * children of this object and of magic_Point. active_call asks the in-game GUI to refresh magic.
 * Draw_Magic spawns each magic effect under magic_Point, starts slow motion and damages nearby
 * soldiers.
 */
using UnityEngine;

public class power_controller : MonoBehaviour {

	public GameObject[] MagicEffects;
	public GameObject[] PreMagicEffects;
	public GameObject magic_Point;
	public float min_distance =1f;
	/// <summary>
	/// Found once at Start; active_call needs an object tagged ingamegui to exist then.
	/// </summary>
	private GameObject ingameGui;

	// Use this for initialization
	void Start () {
		ingameGui = GameObject.FindGameObjectWithTag ("ingamegui");
	}
	
	public void deactive_call(){
		// PreMagicEffects must hold at least two entries.
		Instantiate(PreMagicEffects[0],transform);
		Instantiate(PreMagicEffects[1],magic_Point.transform);

	}

	public void active_call(){
		ingameGui.SendMessage("Refresh_Magic");
	}

	public void Draw_Magic(){
		// Slow motion and the damage sweep sit inside the effect loop, so they repeat once per
		// effect. With three effects, a soldier within range takes 1500 three times.
		for (int i = 0; i<MagicEffects.Length; i++) {
			Instantiate(MagicEffects[i],magic_Point.transform);
			GameObject.FindGameObjectWithTag("SoloMoManager").GetComponent<SlowMotion>().StartSlowMo(0.8f);
					
					GameObject[] objs = GameObject.FindGameObjectsWithTag("enemy_soldier");
					foreach (GameObject g in objs) {
						if (g != null) {
							// Distance is measured from this object, not from magic_Point; the
							// default range is 1 unit.
							float distance = Vector3.Distance (g.transform.position, transform.position);
							if (distance < min_distance && g != null) {
								g.gameObject.GetComponent<enemy_damage>().damage_is(1500f);
							}
						}
		
					}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
