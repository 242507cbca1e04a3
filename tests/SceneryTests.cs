/*
 * Checks small scene scripts: a climbing worker, a car driving between points, objects that turn
 * to the player or spin, a left-or-right printer, and helpers that remove, hide, detach, tag and
 * draw. Each test adds its scripts, plays the level and steps frames with Scene.Run, asserting on
 * transforms, animator flags, console output and recorded gizmos.
 */
using UnityEngine;
using Xunit;

// Movers and small helpers.
public class SceneryTests
{
	public SceneryTests () { Scene.New (); }

	[Fact]
	public void A_worker_climbs_to_its_point_works_there_and_climbs_on ()
	{
		work_place place = Scene.Add<work_place> ();
		place.working_time = 1f;
		GameObject worker = Scene.Make ("worker", default, place.gameObject);
		Animator anim = worker.AddComponent<Animator> ();
		place.worker = worker.AddComponent<move_toward> ();
		place.worker.speed = 10f;
		// Points are at heights 0, 10 and 20; the worker climbs between them at speed 10.
		place.worker.moving_positions = new[] { Scene.Make ("p0").transform, Scene.Make ("p1", new Vector3 (0, 10, 0)).transform, Scene.Make ("p2", new Vector3 (0, 20, 0)).transform };
		Scene.Play ();
		Scene.Run (49);
		// After 49 frames the worker is expected around height 8 with the work flag already set.
		Assert.InRange (worker.transform.position.y, 7.9f, 8.3f);
		Assert.True (anim.GetBool ("work"));
		// After the one-second working time, it leaves work, climbs again and passes height 9.
		Scene.Run (50);
		Assert.False (anim.GetBool ("work"));
		Assert.True (anim.GetBool ("climb"));
		Assert.True (worker.transform.position.y > 9f);
	}

	[Fact]
	public void The_car_turns_to_each_of_its_points_and_back ()
	{
		moving_car_script car = Scene.Add<moving_car_script> ();
		// Points a, b and c form a right angle: b is straight ahead along +z and c is to the right
		// of b along +x.
		car.position = new[] { Scene.Make ("a").transform, Scene.Make ("b", new Vector3 (0, 0, 10)).transform, Scene.Make ("c", new Vector3 (10, 0, 10)).transform };
		Scene.Play ();
		Scene.Run (9);
		Assert.Equal (Vector3.forward, car.transform.forward);
		// The car is moved onto each point by hand, so only its turning is checked, not its
		// driving.
		car.transform.position = new Vector3 (0, 0, 10);
		Scene.Run (10);
		Assert.Equal (Vector3.right, car.transform.forward);
		car.transform.position = new Vector3 (10, 0, 10);
		Scene.Run (20);
		// After c, the car turns back towards b, facing -x.
		Assert.Equal (-Vector3.right, car.transform.forward);
	}

	[Fact]
	public void Turners_face_the_player_spin_and_tell_left_from_right ()
	{
		Scene.Make ("player", new Vector3 (10, 0, 0), null, "Player");
		look_at_player looker = Scene.Add<look_at_player> ();
		rotate spinner = Scene.Add<rotate> ();
		// An unknown axis name, w, makes this rotator print the warning checked below instead of
		// spinning.
		Scene.Add<rotate> ().rotate_along = "w";
		LeftRightTest side = Scene.Add<LeftRightTest> ();
		// A target at (5, 0, 5) is on the object's right, printed as 1; moved to (-5, 0, 5) it is
		// on the left, printed as -1.
		side.target = Scene.Make ("target", new Vector3 (5, 0, 5)).transform;
		Scene.Play ();
		string printed = Scene.Printed (() => Scene.Run (2));
		Assert.Equal (30f, spinner.transform.eulerAngles.y, 2);
		Assert.Contains ("please! check your cordinate for rotating for rotate", printed);
		Assert.Contains ("1", printed);
		side.target.position = new Vector3 (-5, 0, 5);
		// The second printed line of the frame is taken as the side value.
		Assert.Equal ("-1", Scene.Printed (() => Scene.Run ()).Split ('\n')[1].Trim ());
		Scene.Run (100);
		// After 100 frames the looker faces the player at (10, 0, 0), so its forward is +x.
		Assert.Equal (1f, looker.transform.forward.x, 3);
	}

	[Fact]
	public void Helpers_remove_hide_detach_tag_and_draw ()
	{
		destroy_after removed = Scene.Add<destroy_after> ();
		diable_after hidden = Scene.Add<diable_after> ();
		disbale_parent child = Scene.Make ("child", default, Scene.Make ("parent")).AddComponent<disbale_parent> ();
		make_my_tag_auto tagger = Scene.Add<make_my_tag_auto> ();
		tagger.assign_tag = tagger.remove_mesh = true;
		tagger.tag_to_assign_string = "blocker";
		tagger.gameObject.AddComponent<MeshRenderer> ();
		draw_gizmos gizmo = Scene.Add<draw_gizmos> (new Vector3 (1, 2, 3));
		gizmo.size = 2f;
		Scene.Play ();
		Assert.Equal ("blocker", tagger.tag);
		// At 79 frames the hide and detach helpers have run while the destroyer's object still
		// exists; 25 frames later it is gone.
		Scene.Run (79);
		Assert.False (hidden.gameObject.activeSelf);
		// Unity's bool conversion on an Object is false once destroyed, which is what the true and
		// false asserts here rely on.
		Assert.True (removed);
		Assert.Null (child.transform.parent);
		Assert.False (tagger.GetComponent<MeshRenderer> ().enabled);
		Scene.Run (25);
		Assert.False (removed);
		EngineHost.DrawGizmos ();
		// The drawn sphere is recorded as centre, radius and colour: the object's position, size 2
		// and white.
		Assert.Equal ((new Vector3 (1, 2, 3), 2f, Color.white), Assert.Single (Gizmos.spheres));
	}
}
