/*
 * Handles a rocket impact. It moves to the hit point, spawns an explosion there, and one frame
 * later damages each enemy_soldier according to distance.
 */
using UnityEngine;
using System.Collections;

public class rocket_damage_controller : MonoBehaviour {
	public GameObject explosion;
	public float max_explode_distance = 15f;
	/// <summary>
	/// Has no default, so unless it is set in the inspector it is 0 and the 1500 tier never
	/// applies.
	/// </summary>
	public float min_explode_distance;
	float damage_is;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void rocket_hit(Transform pos)
    {

       
		transform.position = pos.position;
        Instantiate(explosion, pos.position, Quaternion.identity);
        StartCoroutine(check_and_strike());

    }

    IEnumerator check_and_strike()
    {
        yield return null;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("enemy_soldier");
        foreach (GameObject g in objs)
        {
            if (g != null)
            {
                // Distance is measured from this object, which rocket_hit has just placed at the
                // impact point.
                float distance = Vector3.Distance(g.transform.position, transform.position);
                // Within min_explode_distance a soldier takes 1500; otherwise, within
                // max_explode_distance (default 15), it takes 50. Soldiers beyond that are
                // untouched.
                if (distance < min_explode_distance && g != null)
                {
                    damage_is = 1500f;

                    g.SendMessage("damage_is", damage_is);
                }
                else if (distance < max_explode_distance && g != null)
                {
                    g.SendMessage("damage_is", 50f);
                }
            }
        }
    }
}
