/*
 * Hands out movement spots to enemy scripts so that no two enemies hold the same spot. There are
 * two pools. Wandering positions come from the inspector, and attacking positions are copied at
 * Start from the dest_positions component on the object tagged dest_pos. Each pool has a parallel
 * bool array where true means taken. A requester passes its current slot, or -1 for none, and gets
 * a random free slot back through its callback. Slots are freed when handed over or through the
 * release methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class position_distributor : MonoBehaviour {

    public Transform[] wandering_pos;
    [HideInInspector]
    public bool[] pos_free_lock_wand;
    /// <summary>
    /// Scratch fields shared by all requests; each call overwrites them before use.
    /// </summary>
    int counter_wand;

    Transform[] attacking_positions;
    bool[] attacking_free_poses;
    int counter_attack_pos;
    int counter;

    void Start () {
        // Every wander slot starts free.
        pos_free_lock_wand = new bool[wandering_pos.Length];
        for (int i = 0; i < pos_free_lock_wand.Length; i++)
        {
            pos_free_lock_wand[i] = false;
        }


        // Start requires an object tagged dest_pos carrying dest_positions. The attacking slots
        // begin all free, because a new bool array holds false.
        dest_positions positions = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();

        attacking_positions = new Transform[positions.dest_pos.Length];
        int f = 0;
        foreach (Transform t in positions.dest_pos)
        {
            attacking_positions[f] = t;
            f++;
        }

        attacking_free_poses = new bool[attacking_positions.Length];
    }
	
	
	void Update () {
		
	}

    public void get_random_position(enemy_movement1 move_script, int recieve)
    {
        counter_wand = Random.Range(0, wandering_pos.Length);

        // Keeps drawing until a free slot turns up, so at least one wander slot must be free when
        // this is called.
        while (pos_free_lock_wand[counter_wand])
        {
            counter_wand = Random.Range(0, wandering_pos.Length);
        }

        // The caller's old slot is freed only after the draw, so the new slot is never the one
        // being given up.
        if (recieve != -1)
        {
            pos_free_lock_wand[recieve] = false;
        }
        pos_free_lock_wand[counter_wand] = true;
        move_script.set_next_firing_pos(wandering_pos[counter_wand], counter_wand);
    }

    /// <summary>
    /// Same steps as get_random_position, for enemy_movement2 and its next_pos_is callback. Both
    /// methods draw from the same wander pool.
    /// </summary>
    public void get_random_pos_2(enemy_movement2 move_script, int recieve)
    {
        counter_wand = Random.Range(0, wandering_pos.Length);

        while (pos_free_lock_wand[counter_wand])
        {
            counter_wand = Random.Range(0, wandering_pos.Length);
        }

        if (recieve != -1)
        {
            pos_free_lock_wand[recieve] = false;
        }
        pos_free_lock_wand[counter_wand] = true;
        move_script.next_pos_is(wandering_pos[counter_wand], counter_wand);
    }

    public void get_random_attacking_pos_2(enemy_attacking_1 attack_script, int recieve)
    {
        // Up to five draws are made. When the loop runs all four retries, counter ends at 5 and
        // the request moves to give_position instead of waiting here.
        counter_attack_pos = Random.Range(0, attacking_positions.Length);
        counter = 1;
        while (attacking_free_poses[counter_attack_pos] && counter <= 4)
        {
            counter++;
            counter_attack_pos = Random.Range(0, attacking_positions.Length);
        }

        if (counter > 4)
        {
            StartCoroutine(give_position(attack_script, recieve));
            return;
        }

        if (recieve != -1)
        {
            attacking_free_poses[recieve] = false;
        }
        attacking_free_poses[counter_attack_pos] = true;
        attack_script.next_pos_is(attacking_positions[counter_attack_pos], counter_attack_pos);
    }

    public IEnumerator give_position(enemy_attacking_1 attack_script, int recieve)
    {
        // Waits a frame, then redraws once per frame while the slot is taken. The request resumes
        // once any attacking slot is free, for example after another enemy releases one.
        yield return null;
        counter_attack_pos = Random.Range(0, attacking_positions.Length);

        while (attacking_free_poses[counter_attack_pos])
        {
            counter_attack_pos = Random.Range(0, attacking_positions.Length);
            yield return null;
        }
       
        // As with the wander pool, the old slot stays taken during the search, so it cannot be
        // handed back to the same caller.
        if (recieve != -1)
        {
            attacking_free_poses[recieve] = false;
        }
        attacking_free_poses[counter_attack_pos] = true;
        attack_script.next_pos_is(attacking_positions[counter_attack_pos], counter_attack_pos);
    }

    public void release_wand_pos(int no){
		// Out-of-range numbers, including the -1 used for no slot, are ignored.
		if (no >= pos_free_lock_wand.Length || no < 0) {
			return;			
				}
		pos_free_lock_wand[no] = false;
	}

	public void release_attacking_pos(int no){
		// Same bounds guard for the attacking pool.
		if (no >= attacking_free_poses.Length || no < 0) {
			return;			
				}
		attacking_free_poses[no] = false;
	}
}
