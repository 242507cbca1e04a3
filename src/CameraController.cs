using UnityEngine;

/// <summary>
/// Controls the player's camera. Shots kick its pitch up by the weapon's recoil.
/// </summary>
public class CameraController : MonoBehaviour
{
	public void BounceVertical (float degrees){
		transform.Rotate (-degrees, 0f, 0f);
	}
}
