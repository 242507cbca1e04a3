using UnityEngine;

/// <summary>
/// Aims the player's weapon. zoom toggles the Aim animation bool and the held weapon's pose.
/// </summary>
public class AimBehaviour : GenericBehaviour
{
	public Texture2D crosshair;						// Crosshair texture.

	public void zoom (){
		bool aim = !behaviourManager.GetAnim.GetBool ("Aim");
		behaviourManager.GetAnim.SetBool ("Aim", aim);
		if (aim) {
			GetComponent<ShootBehaviour> ().change_pos_to_Aim ();
		} else {
			GetComponent<ShootBehaviour> ().change_pos_to_Idle ();
		}
	}
}
